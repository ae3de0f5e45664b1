using Sakura;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// Class that contains all the values for the pre-initialized save file related data/functions.
/// </summary>
[Serializable]
public class SaveFileSettingsSO : CustomScriptableObject
{
    #region Possible Behaviours

    /// <summary>
    /// Determines the debug options that will be used.
    /// In the pro skin, a lighter color means that button is pressed.
    ///
    /// Use Debug Files: 
    /// Save files for debugging purposes will be used instead of the regular ones.
    /// Useful when needing to "dirty" some save file values for test purposes.
    /// 
    /// Use Request Override: 
    ///  Enables options to ignore save and load requests.
    /// Useful when wanting to test a scene without "dirtying" any values within it or when wanting to start from zero without deleting a save file.
    /// 
    /// Use Ignore Changes:
    /// Updates of certain variables will be ignored as specified.
    /// Useful when wanting to test one-time events and such often.
    /// </summary>
    [Serializable]
    [Flags]
    public enum EDebugSettings
    {
        None = 0,
        /// <summary>
        /// Each option occupies its own bit so that options combine: 1, 2 and 4, with all three set
        /// giving 7. Unity stores enums by integer value, so renumbering these would change the
        /// meaning of values already saved in assets.
        /// </summary>
        UseDebugFiles = 1 << 0,
        UseOverrideRequests = 1 << 1,
        UseIgnoreChanges = 1 << 2
    }

    /// <summary>
    /// These options will either make the game ignore or approve save and load requests as specified.
    /// 
    /// Ignore Save Requests:
    /// Ignores any save request that are made, meaning no data will be overwritten.
    /// Doesn't matter if it is a debug or normal file, it won't be saved.
    /// 
    /// Ignore Load Requests:
    /// Ignores any load request that are made, meaning the scene will always load "clean". (Or like a "new" save file should.)
    /// Doesn't matter if it is a debug or normal file, it won't be loaded.
    /// </summary>
    [Serializable]
    [Flags]
    public enum ERequestsOverride
    {
        /// <summary>
        /// Separate bits 1 and 2, so ignoring saves and ignoring loads can be set independently.
        /// </summary>
        IgnoreSaveRequests = 1 << 0,
        IgnoreLoadRequests = 1 << 1,

        /// <summary>
        /// Bit value 4. All three overrides together equal 7.
        /// </summary>
        IgnoreDiscardRequests = 1 << 2
    }

    /// <summary>
    /// Options regarding the update ignore of certain save file values.
    /// 
    /// Only those variables contained within "variablesToIgnore" will have this rule applied.
    /// </summary>
    [Serializable]
    [Flags]
    public enum EIgnoreChanges
    {
        None = 0,
        /// <summary>
        /// Bits 1 and 2. Both set equals 3.
        /// </summary>
        IgnoreTemporalChanges = 1 << 0,
        IgnorePersistentChanges = 1 << 1,
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Default Constructor.
    /// </summary>
    public SaveFileSettingsSO()
    {
        // Sets defaults at construction. Values serialized in the asset are applied by Unity
        // afterwards and replace them.
        Init();
    }

    #endregion

    #region Save File Settings

    /// <summary>
    /// When true, the temporal and persistent save files will be divided into two (or more depending on the options below), save files. 
    ///
    /// (i.e. "Jalnerix_SaveID_0.sakura" / "Jalnerix.sakura" when true, or "Temporal_SaveID_0.sakura" / "Persistent_SaveID_0.sakura" when false.)
    /// </summary>
    [Tooltip( "When true, the temporal and persistent save files will be divided into two (or more depending on the options below), save files.\n\n(i.e. \"Jalnerix_SaveID_0.sakura\" / \"Jalnerix.sakura\" when true, or \"Temporal_SaveID_0.sakura\" / \"Persistent_SaveID_0.sakura\" when false.)" )]
        public bool divideTemporalFromPersistent;
    
    /// <summary>
    /// Name that will be given to the save file containing all temporal values.
    ///
    /// Normal save file values are stored here.
    /// </summary>
    [Space( 10 )]
    [Header( "Save File Settings" )]
    [Tooltip( "Name that will be given to the save file containing all temporal values.\n\nNormal save file values are stored here." )]
    public string temporalSaveFileName = "Sakura";

    /// <summary>
    /// Name that will be given to the save file containing all persistent values.
    ///
    /// Settings, one time event flags, and such are stored here.
    /// </summary>
    [Tooltip( "Name that will be given to the save file containing all persistent values.\n\nSettings, one time event flags, and such are stored here." )]
    public string persistentSaveFileName = "Cherry";

    /// <summary>
    /// Name that will be given to the save file containing all NON ID-specific persistent values.
    ///
    /// Used for one time events that should be marked on a per-save-file basis.
    /// </summary>
    [Tooltip( "Name that will be given to the save file containing all NON ID-specific persistent values.\n\nUsed for one time events that should be marked on a per-save-file basis." )]
    public string nonIdSpecificPersistentSaveFileName = "Blossom";

    /// <summary>
    /// Save file name for when temporal and persistent save files are in the same file
    /// </summary>
    [Tooltip( "Save file name for when temporal and persistent save files are in the same file" )]
    public string saveFileName = "Hanami";
    /// <summary>
    /// A Space attribute belongs to the next field declaration, so this gap appears above
    /// encryptFiles even though it stands before that field's doc comment.
    /// </summary>
    [Space( 10 )]

    /// <summary>
    /// If checked, save files will be encrypted after being saved.
    /// </summary>
    [Tooltip( "If checked, after being saved, save files will be encrypted." )]
    public bool encryptFiles;

    [Tooltip( "If true, every save file will contain the information of ONLY one variable.\n\nIntended for both security (making it tedious) and smaller file loading." )]
    public bool useOneFilePerVariable;
    /// <summary>
    /// This gap belongs to keepLastValidSessionValues, the next declared field.
    /// </summary>
    [Space( 10 )]

    /// <summary>
    /// If true, in case of corrupt save file, the game will attempt to retrieve the last valid file.
    /// 
    /// Said file will have the suffix "_Last_Valid_Session" at the very end of its name, before the extension.
    /// </summary>
	[Tooltip( "If true, in case of corrupt save file, the game will attempt to retrieve the last valid file.\n\nSaid file will have the suffix \"_Last_Valid_Session\" at the very end of its name, before the extension." )]
    public bool keepLastValidSessionValues      = true;

    /// <summary>
    /// The way the last/latest valid save file of the game will be named. (i.e. "Temporal_Last_Valid_Session.sakura")
    /// 
    /// Will be added as a suffix just after 'save file name'.
    /// 
    /// Example: "Jalnerix_Nightmare_SaveID_0.sakura" when 'lastValidSessionSuffix' equals to '_Nightmare'
    /// </summary>
	[Tooltip( "Suffix that will be found on last session values, if saving them is enabled." )]
    public string lastValidSessionSuffix        = "_Night";

    /// <summary>
    /// Maximum amount of save files that will be allowed to be created.
    /// 
    /// (i.e. allowing 5 save files will cover the 'Current Save File' range of 0-4)
    /// </summary>
    [Tooltip( "Maximum amount of save files that will be allowed to be created.\n\n(i.e. allowing 5 save files will cover the 'Current Save File' range of 0-4)" )]
        public int maxPlayerIDNumber            = -1;

    /// <summary>
    /// When enabled, splits the save files as a sub-family based on a save file "key". ("PlayerID", "PlayerName", or "PlayTime", for example).
    /// 
    /// If disabled, every save file will share the same family name regardless of the save file key.
    /// 
    /// (i.e. "Temporal_SaveID_0.sakura" / "Temporal_SaveID_0_Debug_0.sakura" when enabled or "Temporal.sakura" / "Temporal_Debug_0.sakura" when disabled)
    /// </summary>
    [Space( 10 )]
    [Tooltip( "If true, when maxPlayerIDNumber is greater than 1, each save file will have a suffix of the current save file number.\n\n(i.e. \"Temporal_SaveID_0.sakura\" / \"Temporal_SaveID_0_Debug_0.sakura\" when enabled or \"Temporal.sakura\" / \"Temporal_Debug_0.sakura\" when disabled)" )]
        public bool divideSaveFilesByPlayerID;
    /// <summary>
    /// This gap and the Auto-Save header both attach to autoSaveEnabled.
    /// </summary>
    [Space( 10 )]

    /// <summary>
    /// Determines whether or not to use auto-save or not.
    /// </summary>
    [Header( "Auto-Save Settings" )]
    [Tooltip( "Should the game auto-save itself after a given amount of seconds has passed?" )]
    public bool autoSaveEnabled;

    /// <summary>
    /// Time in seconds that needs to be waited before the game automatically saves itself.
    /// </summary>
    [Tooltip( "Time in seconds that needs to be waited before the game automatically saves itself." )]
    [Range( 1, 3600 )]
    public float autoSaveTimer = 10 * 60;
    /// <summary>
    /// This gap and the Debug Settings header both attach to debugMaster.
    /// </summary>
    [Space( 10 )]



    /// <summary>
    /// Determines the debug options that will be used.
    /// In the pro skin, a lighter color means that button is pressed.
    /// 
    /// Use Debug Files: 
    /// Save files for debugging purposes will be used instead of the regular ones.
    /// Useful when needing to "dirty" some save file values for test purposes.
    /// 
    /// Use Request Override: 
    ///  Enables options to ignore save and load requests.
    /// Useful when wanting to test a scene without "dirtying" any values within it or when wanting to start from zero without deleting a save file.
    /// 
    /// Use Ignore Changes:
    /// Updates of certain variables will be ignored as specified.
    /// Useful when wanting to test one-time events and such often.
    /// </summary>
    [Header( "Debug Settings" )]
    [Tooltip( "Determines the debug options that will be used.\nIn the pro skin, a lighter color means that button is pressed.\n\nUse Debug Files:\nSave files for debugging purposes will be used instead of the regular ones.\nUseful when needing to \"dirty\" some save file values for test purposes.\n\nUse Request Override:\n Enables options to ignore save and load requests.\nUseful when wanting to test a scene without \"dirtying\" any values within it or when wanting to start from zero without deleting a save file.\n\nUse Ignore Changes:\nUpdates of certain variables will be ignored as specified.\nUseful when wanting to test one-time events and such often." )]
    [EnumFlags( 1 )]
    public EDebugSettings debugMaster;
    /// <summary>
    /// This gap belongs to overrideRequests.
    /// </summary>
    [Space( 7 )]

    /// <summary>
    /// These options will either make the game ignore or approve save and load requests as specified.
    /// 
    /// Ignore Save Requests:
    /// Ignores any save request that are made, meaning no data will be overwritten.
    /// Doesn't matter if it is a debug or normal file, it won't be saved.
    /// 
    /// Ignore Load Requests:
    /// Ignores any load request that are made, meaning the scene will always load "clean". (Or like a "new" save file should.)
    /// Doesn't matter if it is a debug or normal file, it won't be loaded.
    /// </summary>
    [Tooltip( "These options will either make the game ignore or approve save and load requests as specified.\n\nIgnore Save Requests:\nIgnores any save request that are made, meaning no data will be overwritten.\nDoesn't matter if it is a debug or normal file, it won't be saved.\n\nIgnore Load Requests:\nIgnores any load request that are made, meaning the scene will always load \"clean\". (Or like a \"new\" save file should.)\nDoesn't matter if it is a debug or normal file, it won't be loaded." )]
    [EnumFlags( 1 )]
    public ERequestsOverride overrideRequests;
    /// <summary>
    /// This gap belongs to ignoreChanges.
    /// </summary>
    [Space( 7 )]

    /// <summary>
    /// Options regarding the update ignore of certain save file values.
    /// 
    /// Only those variables contained within "variablesToIgnore" will have this rule applied.
    /// </summary>
    [Tooltip( "Options regarding the update ignore of certain save file values.\n\nOnly those variables contained within \"variablesToIgnore\" will have this rule applied." )]
    [EnumFlags( 1 )]
    public EIgnoreChanges ignoreChanges;

    /// <summary>
    /// Suffix to the suffix for save file saving and loading. (i.e. "Temporal_Debug_0.sakura")
    ///
    /// "_" will automatically be added before the number. (So do not make 'Debug File Name Suffix' something like "_Debug_")
    /// </summary>
    [Tooltip( "Suffix to the suffix for save file saving and loading. (i.e. \"Temporal_Debug_0.sakura\")\n\n\"_\" will automatically be added before the number. (So do not make 'Debug File Name Suffix' something like \"_Debug_\")" )]
    [Range( 0, 20 )]
    public int currentDebugFile;
    /// <summary>
    /// This gap and the Debug Files Settings header both attach to debugFileNameSuffix.
    /// </summary>
    [Space( 7 )]

    /// <summary>
    /// String that will be added after either 'Temporal Save File Name' or 'Persistent Save File Name' if 'Use Debug Settings' is true.
    /// </summary>
    [Header( "Debug Files Settings" )]
    [Tooltip( "String that will be added after either 'Temporal Save File Name' or 'Persistent Save File Name' if 'Use Debug Settings' is true." )]
    public string debugFileNameSuffix = "Debug";

    /// <summary>
    /// Place intended to write what each of the numbered save file is being used for.
    /// </summary>
    [Tooltip( "Place intended to write what each of the numbered save file is being used for." )]
    [Space( 10 )]
    [TextArea( 5, 10 )]
    public string debugNotes         = "Debug File 0: Main Debug Save File";
    
    /// <summary>
    /// List of variables that will ignore any changes made to them.
    /// 
    /// It contains both temporal and persistent.
    /// </summary>
    [Tooltip( "List of variables that will ignore any changes made to them.\n\nIt contains both temporal and persistent." )]
    [HideInInspector]
        public List<BaseSakuraVariableSO> variablesToIgnore = new List<BaseSakuraVariableSO>();
    
    #endregion

    #region Functions

    /// <summary>
    /// Function that resets every debug related value once called on the inspector 'window' the SO is on.
    /// </summary>
    [ContextMenu( "Reset Debug Values (Except Notes)" )]
    private void ResetDebug()
    {
        // Zero clears every flag bit in each of the three enums.
        debugMaster        = 0;
        overrideRequests   = 0;
        ignoreChanges      = 0;

        // Debug values return to the same defaults that Init sets. debugNotes is left untouched,
        // as the menu label says.
        debugFileNameSuffix = "Debug";

        currentDebugFile    = 0;

        // A new list drops every ignored variable, including any references set in the inspector.
        variablesToIgnore   = new List<BaseSakuraVariableSO>();
    }

    /// <summary>
    /// Function that initializes all values of the SO preferences
    /// </summary>
    [ContextMenu( "Reset All Values" )]
    protected override void Init()
    {
        // Base initialization runs first, so the fields below are set after whatever the base
        // class sets.
        base.Init();

        // Save File Settings Init
        //---------------------------
        temporalSaveFileName                 = "Sakura";     // Temporal Save File Name
        // These defaults must match the field initializers. Otherwise "Reset All Values" and a
        // freshly constructed object would start from different values.
        persistentSaveFileName               = "Cherry";     // Persistent Save File Name

        // With false, temporal and persistent data are not split into separate files.
        divideTemporalFromPersistent         = false; // Divide Temporal from Persistent Save Files
        nonIdSpecificPersistentSaveFileName  = "Blossom";  // Persistent Save File Non ID-Specific Name

        saveFileName                         = "Hanami";     // Save File Name

        useOneFilePerVariable                = false; // Use One Save Per Variable

        keepLastValidSessionValues           = true;         // Keep Last Valid Session Save File
        lastValidSessionSuffix               = "_Night";     // Last Valid Session Save File Suffix

        encryptFiles                         = false;    // Encryptation

        divideSaveFilesByPlayerID            = false; // Divide Save Files By Player ID
        // -1 matches the field initializer for maxPlayerIDNumber.
        maxPlayerIDNumber                    = -1;                 // Maxixum Player ID

        // Auto-Save
        autoSaveEnabled                  = false;     // Auto-Save Enabled (If Checked, the game saves itself after a given amount of time)
        // 10 * 60 = 600 seconds (ten minutes), which is within the inspector Range of 1–3600.
        autoSaveTimer                    = 10 * 60;

        // No debug, override or ignore flags are set by default.
        debugMaster = 0;
        overrideRequests = 0;
        ignoreChanges = 0;

        debugFileNameSuffix = "Debug";
        currentDebugFile = 0;

        debugNotes = "Debug File 0: Main Debug Save File";

        // Variables To Ignore List
        variablesToIgnore = new List<BaseSakuraVariableSO>();
    }

    #endregion
}
