using System;
using UnityEngine;
using Polenter.Serialization;
using Sakura;

/// <summary>
/// Object has to be created via code; this is a template.
/// <para>When a new variable SO is needed, first create a child variable so class and then inherit from this one.</para>
/// <para>Any variable (manually or derived) SO that will be used to store data in must inherit from this.</para>
/// </summary>
[System.Serializable]
public abstract class BaseSakuraVariableSO : CustomScriptableObject
{
    /// <summary>
    /// Answers the question: How doe we the loaded value into local one?.
    /// <para><strong>Undefined</strong>: Initial/unset state of variable</para>
    /// <para><strong>Load Save Data</strong>: Denotes that the value will be loaded from the persistent save data.</para>
    /// <para><strong>Load SO Data</strong>: Denotes that the value will be loaded from scriptable object instance</para>
    /// </summary>
    [System.Serializable]
    public enum EVariableLoadType
    {
        /// <summary>
        /// Undefined is pinned to 0 so a newly serialized variable reads as unset and not as a load
        /// mode.
        /// </summary>
        Undefined = 0,
        LoadSavedValue,
        LoadScriptableObjectInitialValue
    }

    /// <summary>
    /// How changes to the variable's value are persisted.
    /// </summary>
    [System.Serializable]
    public enum EVariablePersistenceType
    {
        /// <summary>
        /// Undefined is 0 so the default serialized value means no persistence mode was chosen.
        /// </summary>
        Undefined = 0,
        Temporal,
        ImmediatePersistent,
        UntilApplyPersistent
    }

    /// <summary>
    /// ID that gets declared after creating the SO, using the GUID. (Pressumably unique.)
    /// </summary>
    [Header("Variable Information")]
    [Tooltip("ID that gets declared after creating the SO, using the GUID. (Pressumably unique.)")]
    [ReadOnly]
    public string iD = string.Empty;
    /// <summary>
    /// Init and ResetValues replace this with "Unspecified"; they never leave it empty.
    /// </summary>
    [Tooltip("Variable identifiable name; Preferrable an abbreviation of the description.")]
    public string variableName = string.Empty;
    /// <summary>
    /// Points to the collection the variable belongs to, currently limited to one to force good collection planning and to avoid duplicates.
    /// </summary>
    [Space(10)]
    [Tooltip("Points to the collection the variable belongs to, currently limited to one to force good collection planning and to avoid duplicates.")]
    public SakuraVariableCollectionSO containingCollection;

    [TextArea(10,15)]
    [Tooltip("Stores relevant information to understand use of variable.")]
    public string description = string.Empty;

    /// <summary>
    /// Decides actions to take when overwriting the local value.
    /// <para><strong>Temporal</strong>:
    /// <para>When modified, its value is updated in the temporal dictionary, deleted if no temporal save request is made.</para>
    /// </para>
    /// <para><strong>Immediate Persistent</strong>:
    /// <para>When modified, its value is updated in the persistent dictionary, immediately sends persistent save request.</para>
    /// </para>
    /// <para><strong>Until Apply Persistent</strong>:
    /// <para>When modified, its value is updated in the persistent dictionary.</para>
    /// <para>Intended when modyfing information such as game settings, which are usually updated in bunches.</para>
    /// </para>
    /// </summary>
    [Header("Variable Persistence and Loading")]
    [Tooltip("Decides actions to take when overwriting the local value.\n\nTemporal:\nWhen modified, its value is updated in the temporal dictionary, deleted if no temporal save request is made.\n\nImmediate Persistent:\nWhen modified, its value is updated in the persistent dictionary, immediately sends persistent save request.\n\nUntil Apply Persistent:\nWhen modified, its value is updated in the persistent dictionary.\nIntended when modyfing information such as game settings, which are usually updated in bunches.")]
    public EVariablePersistenceType persistenceType;
    /// <summary>
    /// Decides actions to take when attempting to load SO value into local value.
    /// <para>Used to distinguish between hardcoded (temporal or permanent) and normal variables.</para>
    /// <para><strong>Load Save Data</strong>:
    /// <para>Saved dictionary variable value is loaded, if not in dictionary, a new instance will be added to it.</para>
    /// </para>
    /// <para><strong>Load SO Data</strong>:
    /// <para>Loads the value stored in the scriptable object, ignoring any value stored in the dictionary (if any exists).</para>
    /// </para>
    /// </summary>
    [Tooltip("Decides actions to take when attempting to load SO value into local value.\nUsed to distinguish between hardcoded (temporal or permanent) and normal variables.\n\nLoad Save Data:\nSaved dictionary variable value is loaded, if not in dictionary, a new instance will be added to it.\n\nLoad SO Data:\nLoads the value stored in the scriptable object, ignoring any value stored in the dictionary (if any exists).")]
    public EVariableLoadType loadType;
    /// <summary>
    /// If enabled, the current frozen property of the variable will be saved.
    /// <para></para>
    /// Else, it will be set back to false before being saved.
    /// </summary>
    [Space(12f)]
    [Tooltip("If enabled, the current frozen property of the variable will be saved.\n\nElse, it will be set back to false before being saved.")]
    public bool frozenPersistence = false;
    /// <summary>
    /// Initial frozen value for the instances of this variable to use.
    /// <para></para>
    /// Useful when needing a value to start frozen when it is the first time it is needed.
    /// </summary>
    [Tooltip("Initial frozen value for the instances of this variable to use.\n\nUseful when needing a value to start frozen when it is the first time it is needed.")]
    public bool initialFrozenValue = false;
    /// <summary>
    /// If checked, this value will never be saved in a file and won't be updatable.
    /// <para></para>
    /// Intended to easily locate hardcoded items.
    /// </summary>
    [Tooltip("If checked, this value will never be saved in a file and won't be updatable.\n\nIntended to easily locate hardcoded items.")]
    public bool isHardcoded = false;
    /// <summary>
    /// If enabled, different instances of this value will be saved as different values.
    /// <para></para>
    /// Turn off if there are some things that should be carried over regardless of save files. (i.e. Unlocked new title screen.)
    /// </summary>
    [Tooltip("If enabled, different instances of this value will be saved as different values.\n\nTurn off if there are some things that should be carried over regardless of save files. (i.e. Unlocked new title screen.)")]
    public bool isAffectedByPlayerID = true;

    /// <summary>
    /// Once true, ResetValues keeps the ID and the persistence and load settings, and resets only
    /// the name and description.
    /// </summary>
    [HideInInspector]
    public bool hasBeenInitialized = false;

    /// <summary>
    /// Returns a string that stores all information about this instance of class.
    /// </summary>
    /// <returns>String containing all information about this instance of class.</returns>
    public abstract override string ToString();

    /// <summary>
    /// Init runs from the constructor, before Unity deserializes fields, so serialized values set
    /// afterwards take its place.
    /// </summary>
    protected BaseSakuraVariableSO()
    {
        Init();
    }

    /// <summary>
    /// Temporal values are kept per player ID and start unfrozen.
    /// </summary>
    protected virtual void TemporalTemplate()
    {
        persistenceType = EVariablePersistenceType.Temporal;
        loadType = EVariableLoadType.LoadSavedValue;
        frozenPersistence = false;
        isHardcoded = false;
        initialFrozenValue = false;
        isAffectedByPlayerID = true;
    }

    /// <summary>
    /// Persistent values are shared across player IDs, since isAffectedByPlayerID is false here.
    /// </summary>
    protected virtual void PersistentTemplate()
    {
        persistenceType = EVariablePersistenceType.ImmediatePersistent;
        loadType = EVariableLoadType.LoadSavedValue;
        frozenPersistence = false;
        isHardcoded = false;
        initialFrozenValue = false;
        isAffectedByPlayerID = false;
    }

    /// <summary>
    /// Only the flag changes; persistence and load settings are left as they were.
    /// </summary>
    protected virtual void HardcodedTemplate()
    {
        isHardcoded = true;
    }

    protected virtual void ResetValues()
    {
        variableName = "Unspecified";
        description = "[Variable References]\n- [ExampleClass] InstanceName\n\n[Description]\n\n";
        if(!hasBeenInitialized)
        {
            // A new GUID is made only when the ID is empty, so a reset keeps an existing identity.
            if (iD.Equals(string.Empty))
            {
                iD = Guid.NewGuid().ToString();
            }
            persistenceType = EVariablePersistenceType.Undefined;
            loadType = EVariableLoadType.Undefined;
            frozenPersistence = false;
            isHardcoded = false;
            initialFrozenValue = false;
            isAffectedByPlayerID = true;
        }
    }

    protected override void Init()
    {
        base.Init();

        // A fresh GUID is made only for a blank ID; existing IDs are kept.
        if (iD.Equals(string.Empty))
        {
            iD = Guid.NewGuid().ToString();
            variableName = "Unspecified";
            description = "[Variable References]\n- [ExampleClass] InstanceName\n\n[Description]\n\n";
        }

        // These settings reset on every Init, whether or not an ID already existed.
        persistenceType = EVariablePersistenceType.Undefined;
        loadType = EVariableLoadType.Undefined;
        // The link to a collection is always cleared here, so membership has to be set again
        // afterwards.
        containingCollection = null;
        frozenPersistence = false;
        initialFrozenValue = false;
        isHardcoded = false;
        isAffectedByPlayerID = true;
    }
}
