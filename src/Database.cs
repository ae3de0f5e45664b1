/*
 * Holds three string-keyed dictionaries of variable instances: temporal values, persistent values,
 * and persistent values not tied to a player ID. The parameterless constructor starts with three
 * empty dictionaries through Init, while the other constructor adopts the given dictionaries as
 * they are.
 */
using System.Collections.Generic;
using Sakura;

[System.Serializable]
public class Database : CustomBaseClass
{
    #region Constructor

    public Database()
    {
        this.Init();
    }

    public Database(Dictionary<string, BaseSakuraVariableInstance> temporalDatabase, Dictionary<string, BaseSakuraVariableInstance> persistentDatabase, Dictionary<string, BaseSakuraVariableInstance> nonIDSpecificDatabase)
    {
        // Only references are stored, so later changes made through this object show up in the
        // caller's dictionaries too.
        this.TemporalDatabase = temporalDatabase;
        this.PersistentDatabase = persistentDatabase;
        this.NonIDSpecificPersistentDatabase = nonIDSpecificDatabase;
    }

    #endregion

    #region Database Values

    public Dictionary<string, BaseSakuraVariableInstance> TemporalDatabase { get; set; }
    public Dictionary<string, BaseSakuraVariableInstance> PersistentDatabase { get; set; }
    public Dictionary<string, BaseSakuraVariableInstance> NonIDSpecificPersistentDatabase { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Replaces all three dictionaries with new empty ones, and any entries held before are dropped
    /// from this object.
    /// </summary>
    public void Init()
    {
        this.TemporalDatabase = new Dictionary<string, BaseSakuraVariableInstance>();
        this.PersistentDatabase = new Dictionary<string, BaseSakuraVariableInstance>();
        this.NonIDSpecificPersistentDatabase = new Dictionary<string, BaseSakuraVariableInstance>();
    }


    #endregion
}
