using Sakura;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that has all the local values for the save file handling system.
/// </summary>
[Serializable]
public class SaveFileSettings : Settings
{
    #region Constructors
    
    /// <summary>
    /// Default Constructor.
    /// </summary>
    public SaveFileSettings()
    {
        // Gives a fresh instance player ID -1 and an empty ignore dictionary. Fields that Unity
        // deserializes are written after the constructor and replace these values.
        Init();
    }
    
    #endregion
    
    #region Pre-Defined Settings
    
    /// <summary>
    /// Object that contains all the pre-defined save file settings.
    /// </summary>
    [Tooltip( "Collection of Pre-Defined save file settings that are \"hard-coded\" into the settings." )]
    public SaveFileSettingsSO preDefinedSettings;
    
    #endregion
    
    #region Runtime Settings
    
    /// <summary>
    /// Index of the save file that will be loaded, it will be added as a suffix. (i.e. "Temporal_0.sakura")
    ///
    /// Will be ignored if 'Max Save Files' is set to 1 or 'Use Multiple Save Files' is false.
    ///
    /// Not changing it from -1 at runtime will cause an error.
    /// </summary>
    [Space( 10 )]
    [Header( "Runtime Settings" )]
    [Tooltip( "Index of the save file that will be loaded, it will be added as a suffix. (i.e. \"Temporal_0.sakura\")\n\nWill be ignored if 'Max Save Files' is set to 1 or 'Use Multiple Save Files' is false.\n\nNot changing it from -1 at runtime will cause an error." )]
    [ReadOnly]
        public int currentPlayerID = -1;
    
    /// <summary>
    /// Dictionary that contains all the runtime-approved serializable variables.
    /// 
    /// Usage: Faster checking up things without looking back to the pre-defined settings every time.
    /// </summary>
    private Dictionary<string, bool> _ignoreListDictionary = new Dictionary<string, bool>();
    
    #endregion
    
    #region Functions
    
    /// <summary>
    /// Function specifically made to return whether if a given variable is in the ignore dictionary or not.
    /// 
    /// Prevents having an extra variable for the sole purpose of storing the result of TryGetValue when used within an if.
    /// </summary>
    /// <param name="iD">Variable being checked.</param>
    /// <returns>Whether if the variable is pre-defined in the ignore dictionary or not.</returns>
    public bool IsValueInIgnoreDictionary( string iD )
    {
        // Only TryGetValue's return value answers the question, and the stored bool is discarded.
        // An unknown iD returns false, and a null iD makes Dictionary throw ArgumentNullException.
        bool unusedValue = false;
        
        return _ignoreListDictionary.TryGetValue( iD, out unusedValue );
    }
    
    /// <summary>
    /// Function that initializes all values of the SO preferences
    /// </summary>
    public void Init()
    {
        // -1 means no player slot has been chosen yet. The field tooltip requires it to be changed
        // at runtime.
        currentPlayerID = -1;
        // Replaces the dictionary rather than clearing it, so ignore entries gathered earlier are
        // dropped.
        _ignoreListDictionary = new Dictionary<string, bool>();
    }
    
    /// <summary>
    /// Function that checks if there are any null values within the initialization settings object.
    /// </summary>
    public override void CheckPreDefinedSettings()
    {
        if ( preDefinedSettings == null )
            return;
    }
    
    /// <summary>
    /// Function that checks whether the debug mode is on.
    /// </summary>
    public override void CheckIfDebugModeIsOn()
    {
        // Because every defined flag is a positive bit, a value above 0 means at least one debug
        // option is set.
        if ( preDefinedSettings.debugMaster > 0 )
        {
            
        }
    }
    
    /// <summary>
    /// Function that sets the 'default' values that the game will play with.
    /// 
    /// Some settings are changed to stop working once set (I.E. multi-display output).
    /// </summary>
    public override void InitializeRuntimeValues()
    {
        // The ignore list is built only when the UseIgnoreChanges bit (value 4) is set.
        // preDefinedSettings must already be assigned here, since this method has no null guard.
        if ( ( preDefinedSettings.debugMaster & SaveFileSettingsSO.EDebugSettings.UseIgnoreChanges ) != 0 )
        {
            foreach ( BaseSakuraVariableSO SO in preDefinedSettings.variablesToIgnore )
            {
                // Empty slots in the inspector list are skipped.
                if ( SO == null )
                    continue;
                
                // Dictionary.Add throws ArgumentException on a duplicate key. Two entries with the
                // same iD, or a second call without Init in between, will therefore throw.
                _ignoreListDictionary.Add( SO.iD, true );
            }
        }
        
        return;
    }
    
    #endregion
}
