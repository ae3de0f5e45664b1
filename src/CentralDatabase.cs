using System;
using Sakura;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Defines the Event Arguments that allow to record information about the Database Loading Event Details in Subsequent Classes n Event Handlers
/// </summary>
public class NewDatabaseIsLoadedEventArgs : EventArgs {
    // Empty because there is no information that needs to be specifically stored here yet....
}

/// <summary>
/// The Central Database that is the base of the Database Architecture
/// Is a Singleton in order to allow the Database Manager to load it's values before any other class that might request this information.
/// </summary>
public class CentralDatabase : Singleton<CentralDatabase> {

    #region Public Inspector Values
    [HideInInspector]
    public Database database = new Database();
    #endregion

    #region Non-Serialized Members
    // Stores a copy of temporal database values when they are loaded, so that we can reload the Temporal Database even if having different values loaded.
    private Dictionary<string, BaseSakuraVariableInstance> _lastSavedTemporalDatabase;

    
    /// <summary>
    /// Once set, these flags make the matching *ValuesAreLoaded property true even if the loaded
    /// dictionary was empty, so a later load attempt cannot overwrite values already in memory.
    /// </summary>
    private bool _alreadyAttemptedToLoadTemporalDatabase = false;
    private bool _alreadyAttemptedToLoadPersistentDatabase = false;
    private bool _alreadyAttemptedToLoadNonIDSpecificDatabase = false;
    #endregion

    #region Events
    public event EventHandler<NewDatabaseIsLoadedEventArgs> NewTemporalDatabaseIsLoaded;
    public event EventHandler<NewDatabaseIsLoadedEventArgs> NewPersistentDatabaseIsLoaded;
    public event EventHandler<NewDatabaseIsLoadedEventArgs> NewNonIDSpecificPersistentDatabaseIsLoaded;
    #endregion

    #region Ctor
    public CentralDatabase() {
        this.Init();
    }
    #endregion

    #region Properties
    // Relates to the Events of LoadSavedValues()
    private bool TemporalValuesAreLoaded { get { return ((database.TemporalDatabase.Count > 0) || (_alreadyAttemptedToLoadTemporalDatabase == true)); } }
    /// <summary>
    /// True if the store has entries or a load was already attempted. Either condition stops a
    /// later load from replacing the store.
    /// </summary>
    private bool PersistentValuesAreLoaded { get { return ((database.PersistentDatabase.Count > 0) || (_alreadyAttemptedToLoadPersistentDatabase == true)); } }
    private bool NonIDSpecificPersistentValuesAreLoaded { get { return ((database.NonIDSpecificPersistentDatabase.Count > 0) || (_alreadyAttemptedToLoadNonIDSpecificDatabase == true)); } }
    #endregion

    #region Methods
    /// <summary>
    /// Pops the Temporal Database back by one step, by loading the last time that the Temporal Database was saved. Also invokes the proper event.
    /// </summary>
    public void ReloadTemporalValues() {
        // The flag is cleared so a later TryToLoadTemporalDatabase is not blocked by the earlier
        // attempt.
        _alreadyAttemptedToLoadTemporalDatabase = false;
        // Deep clone so that editing the restored values cannot change the snapshot;
        // ReloadTemporalValues can then be called again with the same result.
        database.TemporalDatabase = _lastSavedTemporalDatabase.GetDeepClone();
        OnNewTemporalDatabaseIsLoaded();
    }

    /// <summary>
    /// Changes the current Id file to <param>playerIdToLoad</param>, if:
    /// 1. playerIdToLoad >= 0; and
    /// 2. The <see cref="GameSettingsManager"/> save file settings <variable>divideSaveFilesByPlayerID</variable> Flag is set to true; and
    /// 3. The current <see cref="SaveFileSettingsSO"/> <variable>maxPlayerIDNumber</variable> is higher than the <param>playerIdToLoad</param>
    /// otherwise, the ID will not be changed and the current SaveFile will be kept.
    /// </summary>
    /// <param name="playerIDToLoad">Identifies the target player's file to load.</param>
    public void ChangeSaveFile(int playerIDToLoad) {
        // The flags are cleared even when the ID is rejected below, so a later load call may read
        // files again.
        this._alreadyAttemptedToLoadTemporalDatabase = false;
        this._alreadyAttemptedToLoadPersistentDatabase = false;
        this._alreadyAttemptedToLoadNonIDSpecificDatabase = false;

        // Valid IDs run from 0 to maxPlayerIDNumber - 1. With maxPlayerIDNumber 4, IDs 0 to 3 are
        // accepted and 4 returns here.
        if (playerIDToLoad < 0 || 
            (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideSaveFilesByPlayerID == false) || 
            (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.maxPlayerIDNumber - 1) < playerIDToLoad) {
            return;
        }

        // The non-ID-specific store is not cleared because its keys and file names carry no player
        // ID.
        database.TemporalDatabase.Clear();
        this._lastSavedTemporalDatabase.Clear();

        database.PersistentDatabase.Clear();

        // The ID must change before the events fire so that handlers build keys and suffixes for
        // the new slot. Values for the new slot then load lazily through GetValueInstance.
        GameSettingsManager.Instance.saveFileSettings.currentPlayerID = playerIDToLoad;

        this.OnNewTemporalDatabaseIsLoaded();
        this.OnNewPersistentDatabaseIsLoaded();

        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveEnabled) {
            // If the timer is already running, it is restarted so the new slot gets a full
            // interval before its first autosave.
            if (IsInvoking("AutoSave")) {
                ResetAutoSaveCountdown();
            }
            else {
                InvokeRepeating("AutoSave", GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer);
            }
        }
    }

    /// <summary>
    /// Gets the key under which the instance of the <param>requesterInformation</param> variable is stored in the Database.
    /// </summary>
    public string GetDatabaseKey(BaseSakuraVariableSO requesterInformation) {
        // The suffix is always the live one and never the backup one, so a value loaded from a
        // backup file is stored under the same key as one loaded from the live file.
        return (requesterInformation.iD + GetSaveFileSuffix(false, requesterInformation.isAffectedByPlayerID));
    }

    /// <summary>
    /// Main method that retrieves a reference to the Instanced Value, based on the supplied <param>requesterInformation</param>.
    /// If the Instanced Value for the requesting SakuraVariable is not yet instatiated in the Database: 
    ///		i) tries to find the Instanced value from a Save File; in case of failure:
    ///		ii) Create a new instance for the Sakura Variable with the LocalValue from the request and then: copies it to the Database and returns a reference to that instance.
    /// </summary>
    /// <typeparam name="CustomVariable">The Instance type of the Respective Sakura Variable -> used for instantiation and deserialization purposes</typeparam>
    /// <typeparam name="CustomVariableValueType">The Value Type of the Respective Sakura Variable -> used for instantiation and message purposes</typeparam>
    /// <param name="requesterInformation">The current data of the Sakura Variable requesting the Instanced Value.</param>
    public CustomVariable GetValueInstance<CustomVariable, CustomVariableValueType>(BaseSakuraVariableSO requesterInformation)
        where CustomVariable : BaseSakuraVariableInstance
        where CustomVariableValueType : IComparable<CustomVariableValueType>, IEquatable<CustomVariableValueType> {
        // 1. Try to find the variable instance:

        // 1.1 Find 'in which' database collection it is contained
        BaseSakuraVariableInstance requestedInstance;

        // Get the value from the ID using a SaveFileSuffix
        string requestedID = GetDatabaseKey(requesterInformation);

        // Get the proper Database Collection according to the persistence type
        Dictionary<string, BaseSakuraVariableInstance> contextDatabaseCollection = null;

        // A load replaces the stores, so the collection is picked again after each load (the
        // lookup and a later Add must use the new one).
        void PickContextDatabaseCollection() {
            // Temporal variables ignore isAffectedByPlayerID when the store is chosen, but their key
            // still includes the player suffix.
            switch (requesterInformation.persistenceType) {
                case BaseSakuraVariableSO.EVariablePersistenceType.Temporal:
                    contextDatabaseCollection = database.TemporalDatabase;
                    break;
                default:
                    if (requesterInformation.isAffectedByPlayerID) {
                        contextDatabaseCollection = database.PersistentDatabase;
                    }
                    else {
                        contextDatabaseCollection = database.NonIDSpecificPersistentDatabase;
                    }
                    break;
            }
        }
        PickContextDatabaseCollection();

        // 1.2 Try to get the Instance from the active Database Collection as defined above
        if (contextDatabaseCollection.TryGetValue(requestedID, out requestedInstance)) {
            return ((CustomVariable)requestedInstance);
        }

        string requestedFileName = GetBaseName(requesterInformation) + GetSaveFileSuffix(false, requesterInformation.isAffectedByPlayerID);

        // The flag is flipped at the top of each pass. With keepLastValidSessionValues false, the
        // first pass has true and the loop runs once. With it true, the first pass reads the live
        // file and the second reads the backup.
        bool useLastSessionValue = GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues;
        do {
            useLastSessionValue = !useLastSessionValue;

            // 1.3 If not, try to find the requested value instance in a File with the proper path name 
            if (!XMLManager.FileNameExists(requestedFileName)) {
            }
            else if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.useOneFilePerVariable) {
                requestedInstance = XMLManager.LoadXML<CustomVariable>(requestedFileName, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
                // Stored under the live key even on the backup pass, so later lookups find it
                // without touching the files again.
                contextDatabaseCollection.Add(requestedID, requestedInstance);
                return ((CustomVariable)requestedInstance);
            }
            else if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent) {

                if (requesterInformation.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal) {
                    // Only one load attempt per store is made. Once the flag is set, the file is
                    // not read again and only the lookup below runs.
                    if (!_alreadyAttemptedToLoadTemporalDatabase) {
                        TryToLoadTemporalDatabase(requestedFileName, true);
                    }
                }
                else if (requesterInformation.isAffectedByPlayerID) {
                    if (!_alreadyAttemptedToLoadPersistentDatabase) {
                        TryToLoadPersistentDatabase(requestedFileName, true);
                    }
                }
                else {
                    if (!_alreadyAttemptedToLoadNonIDSpecificDatabase) {
                        TryToLoadNonIDSpecificPersistentDatabase(requestedFileName, true);
                    }
                }

                PickContextDatabaseCollection();
                if (contextDatabaseCollection.TryGetValue(requestedID, out requestedInstance)) {
                    return ((CustomVariable)requestedInstance);
                }
            }
            else {
                // The combined file is read only if no store has been attempted yet. A second
                // variable missing from it falls straight through to a new instance.
                if (!_alreadyAttemptedToLoadTemporalDatabase && !_alreadyAttemptedToLoadPersistentDatabase && !_alreadyAttemptedToLoadNonIDSpecificDatabase) {
                    TryToLoadAllDatabases(requestedFileName, true);
                    PickContextDatabaseCollection();

                    if (contextDatabaseCollection.TryGetValue(requestedID, out requestedInstance)) {
                        return ((CustomVariable)requestedInstance);
                    }
                }
            }

            // Built for the second pass. When that pass does not run, the value is never used.
            requestedFileName = GetBaseName(requesterInformation) + GetSaveFileSuffix(true, requesterInformation.isAffectedByPlayerID);
        } while (!useLastSessionValue);

        // Couldn't find in the save file, so we create a new Variable Instance and store it in the Database, under the appropriate database collection
        requestedInstance = new SakuraVariableInstance<CustomVariableValueType>((SakuraVariableSO<CustomVariableValueType>) requesterInformation);
        contextDatabaseCollection.Add(requestedID, requestedInstance);
        return ((CustomVariable)requestedInstance);
    }

    // Calls a general ToSave Method for all databases
    public void SaveAllValues() {
        SaveValues(true, true, true);
    }

    public void SaveTemporalValues() {
        SaveValues(true, false, false);
    }

    public void SavePersistentValues() {
        SaveValues(false, true, false);
    }

    public void SaveNonIDSpecificValues() {
        SaveValues(false, false, true);
    }

    public void SavePersistentAndNonIDPsersistent() {
        SaveValues(false, true, true);
    }

    public void SaveValues(bool saveTemporal, bool savePersistent, bool saveNonIDSpecificPersistent) {
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.useOneFilePerVariable) {
            if (saveTemporal) {
                SaveIndividuallyFromDatabaseDictionary(this.database.TemporalDatabase);
                // The snapshot is taken only after writing, so ReloadTemporalValues returns to
                // what is on disk.
                this._lastSavedTemporalDatabase = this.database.TemporalDatabase.GetDeepClone();
            }

            if (savePersistent) {
                SaveIndividuallyFromDatabaseDictionary(this.database.PersistentDatabase);
            }

            if (saveNonIDSpecificPersistent) {
                SaveIndividuallyFromDatabaseDictionary(this.database.NonIDSpecificPersistentDatabase);
            }
        }
        else if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent) {
            if (saveTemporal) {
                this.SaveTemporalOnly();
            }

            if (savePersistent) {
                this.SavePersistentOnly();
            }

            if (saveNonIDSpecificPersistent) {
                this.SaveNonIDSpecificPersistentOnly();
            }
        }
        else {
            if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
                // The current combined file is renamed to the backup name before the new write
                // replaces it, so the backup holds the previous save.
                XMLManager.RenameFile(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + GetSaveFileSuffix(false, true), GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + GetSaveFileSuffix(true, true));
            }

            // The combined file always holds all three stores. When temporal values are not being
            // saved, the last saved snapshot is written in their place so unsaved temporal changes
            // stay off disk.
            if (!saveTemporal) {
                // If !saveTemporal, the last saved temporal values are written instead of the current ones
                Database tempDataBase = new Database(this._lastSavedTemporalDatabase.GetDeepClone(), this.database.PersistentDatabase.GetDeepClone(), this.database.NonIDSpecificPersistentDatabase.GetDeepClone());
                XMLManager.SaveXML(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + GetSaveFileSuffix(false, true), tempDataBase, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
            }
            else {
                XMLManager.SaveXML(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + GetSaveFileSuffix(false, true), this.database, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
                this._lastSavedTemporalDatabase = this.database.TemporalDatabase.GetDeepClone();
            }
        }
    }

    public void SaveIndividuallyFromDatabaseDictionary(Dictionary<string, BaseSakuraVariableInstance> toSave) {
        foreach (KeyValuePair<string, BaseSakuraVariableInstance> entry in toSave) {
            if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
                // Keys are iD plus the live suffix, which matches the per-variable file name that
                // GetValueInstance reads. The backup name just appends lastValidSessionSuffix.
                XMLManager.RenameFile(entry.Key, entry.Key + GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.lastValidSessionSuffix);
            }
            SaveIndividualFile(entry.Key, entry.Value);
        }
    }

    public void SaveIndividualFile(string key, BaseSakuraVariableInstance value) {
        XMLManager.SaveXML(key, value, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
    }

    private void SaveTemporalOnly() {
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
            XMLManager.RenameFile(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.temporalSaveFileName + GetSaveFileSuffix(false, true), GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.temporalSaveFileName + GetSaveFileSuffix(true, true));
        }
        XMLManager.SaveXML(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.temporalSaveFileName + GetSaveFileSuffix(false, true), this.database.TemporalDatabase, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
        // The temporal snapshot is updated only on temporal saves; persistent saves leave it
        // unchanged.
        this._lastSavedTemporalDatabase = this.database.TemporalDatabase.GetDeepClone();
    }

    private void SavePersistentOnly() {
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
            XMLManager.RenameFile(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.persistentSaveFileName + GetSaveFileSuffix(false, true), GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.persistentSaveFileName + GetSaveFileSuffix(true, true));
        }
        XMLManager.SaveXML(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.persistentSaveFileName + GetSaveFileSuffix(false, true), this.database.PersistentDatabase, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
    }

    private void SaveNonIDSpecificPersistentOnly() {
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
            XMLManager.RenameFile(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.nonIdSpecificPersistentSaveFileName + GetSaveFileSuffix(false, false), GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.nonIdSpecificPersistentSaveFileName + GetSaveFileSuffix(true, false));
        }
        XMLManager.SaveXML(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.nonIdSpecificPersistentSaveFileName + GetSaveFileSuffix(false, false), this.database.NonIDSpecificPersistentDatabase, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
    }

    /// <summary>
    /// Tries to load the values from the Save File, according to the CurrentSaveFileSettingsResource values.
    /// It first looks for a valid Save File matching all the Save File parameters (Namely the player ID and Debug File)
    ///		Next, if keepLastValidSessionValues is set to true:
    ///			It will look for a previous Debug File, relating to the last valid session.
    ///				In case it doesn't find one, or if the flag is set to false, 
    /// 				The Database isn't filled and Variables will be instatiated with their Values Default.
    /// </summary>
    public void LoadSavedValues() {
        // Per-variable files are loaded on first access in GetValueInstance, so there is nothing
        // to read up front.
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.useOneFilePerVariable) {
            // No need to try and load anything as the load operations are latent on each variable.
            // LoadSavedValues does not need to be called at all when useOneFilePerVariable is set to true
            return;
        }

        string suffix = GetSaveFileSuffix();

        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent) {
            bool useLastSessionValue = GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues;
            do {
                // Same two-pass order as in GetValueInstance: live files first, then backup files
                // when keepLastValidSessionValues is true. A store loaded on the first pass is
                // skipped on the second.
                useLastSessionValue = !useLastSessionValue;
                TryToLoadTemporalDatabase(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.temporalSaveFileName + suffix);
                TryToLoadPersistentDatabase(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.persistentSaveFileName + suffix);
                TryToLoadNonIDSpecificPersistentDatabase(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.nonIdSpecificPersistentSaveFileName + GetSaveFileSuffix(useLastSessionValue, false));
                suffix = GetSaveFileSuffix(true);
            } while (!useLastSessionValue);
        }

        // Any store that is loaded or attempted stops the fallback to the combined file, even if
        // the other stores found nothing.
        if (TemporalValuesAreLoaded || PersistentValuesAreLoaded || NonIDSpecificPersistentValuesAreLoaded) {
            return;
        }

        suffix = GetSaveFileSuffix();
        TryToLoadAllDatabases(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + suffix);

        if (TemporalValuesAreLoaded || PersistentValuesAreLoaded || NonIDSpecificPersistentValuesAreLoaded) {
            return;
        }

        // Without a backup setting, nothing is loaded and variables will start from their
        // initialValue.
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues == false) {
            return;
        }

        suffix = GetSaveFileSuffix(true);
        TryToLoadAllDatabases(GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName + suffix);
    }

    // These events open the possibility for external 'initializers 'to access the database before any other class does, such as the DatabaseNavigator when initializing
    public void TryToLoadTemporalDatabase(string fileName, bool alreadyConfirmedPathIsValid = false) {
        // alreadyConfirmedPathIsValid skips the existence check for callers that have just done
        // it.
        if (TemporalValuesAreLoaded || (!(alreadyConfirmedPathIsValid || XMLManager.FileNameExists(fileName)))) {
            return;
        }
        // The flag is set before reading, so a failed read still counts as an attempt and is not
        // retried.
        this._alreadyAttemptedToLoadTemporalDatabase = true;
        this.database.TemporalDatabase = XMLManager.LoadXML<Dictionary<string, BaseSakuraVariableInstance>>(fileName, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
        // The snapshot is taken from the loaded values so that ReloadTemporalValues can later
        // return to the file contents.
        this._lastSavedTemporalDatabase = this.database.TemporalDatabase.GetDeepClone();
        this.OnNewTemporalDatabaseIsLoaded();
    }

    public void TryToLoadPersistentDatabase(string fileName, bool alreadyConfirmedPathIsValid = false) {
        if (PersistentValuesAreLoaded || (!(alreadyConfirmedPathIsValid || XMLManager.FileNameExists(fileName)))) {
            return;
        }
        this._alreadyAttemptedToLoadPersistentDatabase = true;
        this.database.PersistentDatabase = XMLManager.LoadXML<Dictionary<string, BaseSakuraVariableInstance>>(fileName, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
        this.OnNewPersistentDatabaseIsLoaded();
    }

    public void TryToLoadNonIDSpecificPersistentDatabase(string fileName, bool alreadyConfirmedPathIsValid = false) {
        if (NonIDSpecificPersistentValuesAreLoaded || (!(alreadyConfirmedPathIsValid || XMLManager.FileNameExists(fileName)))) {
            return;
        }
        this._alreadyAttemptedToLoadNonIDSpecificDatabase = true;
        this.database.NonIDSpecificPersistentDatabase = XMLManager.LoadXML<Dictionary<string, BaseSakuraVariableInstance>>(fileName, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
        this.OnNewNonIDSpecificPersistentDatabaseIsLoaded();
    }

    public void TryToLoadAllDatabases(string fileName, bool alreadyConfirmedPathIsValid = false, bool loadTemporalOnly = false) {
        // A loaded temporal or persistent store blocks the whole read. With loadTemporalOnly, only
        // the temporal store blocks it. A loaded non-ID store is kept instead, as it is shared by
        // every player's file.
        if (TemporalValuesAreLoaded ||
            (PersistentValuesAreLoaded && !loadTemporalOnly) ||
            (!(alreadyConfirmedPathIsValid || XMLManager.FileNameExists(fileName)))) {
            return;
        }
        bool keepNonIDSpecificValues = NonIDSpecificPersistentValuesAreLoaded;

        // All three flags are set even when loadTemporalOnly leaves the persistent stores
        // untouched, so those stores are not loaded afterwards.
        this._alreadyAttemptedToLoadTemporalDatabase = true;
        this._alreadyAttemptedToLoadPersistentDatabase = true;
        this._alreadyAttemptedToLoadNonIDSpecificDatabase = true;
        Database saveFileDatabase = XMLManager.LoadXML<Database>(fileName, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles, string.Empty);
        // The loaded dictionaries are taken over directly rather than copied; only the temporal
        // snapshot is cloned.
        this.database.TemporalDatabase = saveFileDatabase.TemporalDatabase;
        this._lastSavedTemporalDatabase = this.database.TemporalDatabase.GetDeepClone();
        this.OnNewTemporalDatabaseIsLoaded();

        if (loadTemporalOnly) {
            // Don't want to be loading other databases than the temporal one.
            return;
        }

        this.database.PersistentDatabase = saveFileDatabase.PersistentDatabase;
        this.OnNewPersistentDatabaseIsLoaded();
        if (!keepNonIDSpecificValues) {
            this.database.NonIDSpecificPersistentDatabase = saveFileDatabase.NonIDSpecificPersistentDatabase;
            this.OnNewNonIDSpecificPersistentDatabaseIsLoaded();
        }
    }

    /// <summary>
    /// Gets the current Save File suffix, due to current player file and debug configurations.
    /// </summary>
    /// <param name="useLastSessionValue">If set to <c>true</c> it will get the suffix for the file relating to the last valid session values (if keepLastValidSessionValues is enabled).</param>
    public string GetSaveFileSuffix(bool useLastSessionValue = false, bool isAffectedByPlayerID = true) {
        string suffix = string.Empty;

        // The player part is added only when files are split by player, more than one ID is
        // configured, the variable depends on the ID, and the current ID is not negative.
        if ((GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideSaveFilesByPlayerID) && (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.maxPlayerIDNumber > 1) && (isAffectedByPlayerID)) {            
            if (GameSettingsManager.Instance.saveFileSettings.currentPlayerID >= 0) {
                    suffix += "_SaveID_" + GameSettingsManager.Instance.saveFileSettings.currentPlayerID;
            }
        }

        // The parts are appended in a fixed order: player, then debug, then backup. With
        // currentPlayerID 2, debugFileNameSuffix "Debug", currentDebugFile 1 and
        // lastValidSessionSuffix "_Last", the result is "_SaveID_2_Debug_1_Last".
        if ((GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.debugMaster & SaveFileSettingsSO.EDebugSettings.UseDebugFiles) != 0) {
            suffix += "_" + GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.debugFileNameSuffix + "_" + GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.currentDebugFile;
        }

        // Asking for the backup suffix has no effect when keepLastValidSessionValues is off, so
        // the backup pass then uses the live name.
        if (useLastSessionValue && GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.keepLastValidSessionValues) {
            suffix += GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.lastValidSessionSuffix;
        }
        return (suffix);
    }

    public string GetBaseName(BaseSakuraVariableSO toCheck) {
        // Per-variable files are named by iD alone; the caller appends the suffix.
        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.useOneFilePerVariable) {
            return toCheck.iD;
        }
        else {
            if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent) {
                if (toCheck.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal) {
                    return GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.temporalSaveFileName;
                }
                else if (toCheck.isAffectedByPlayerID) {
                    return GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.persistentSaveFileName;
                }
                else {
                    return GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.nonIdSpecificPersistentSaveFileName;
                }
            }
            else {
                return GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.saveFileName;
            }
        }
    }

    // Calls a general ToSave Method for all databases
    public void AutoSave() {
        // Runs through InvokeRepeating by its string name, so renaming the method stops autosave
        // silently.
        this.SaveAllValues();
    }

    public void ResetAutoSaveCountdown() {
        if (!GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveEnabled) {
            return;
        }
        // The invoke is cancelled first so that two repeating timers never run side by side.
        CancelInvoke("AutoSave");
        InvokeRepeating("AutoSave", GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer);
    }
    #endregion

    #region Event Handler Methods
    protected virtual void OnNewTemporalDatabaseIsLoaded() {
        // Safely copies delegate being invoked to a new var called 'toInvokeOnNewTemporalDatabaseIsLoaded'
        EventHandler<NewDatabaseIsLoadedEventArgs> toInvokeOnNewTemporalDatabaseIsLoaded = this.NewTemporalDatabaseIsLoaded;
        if (toInvokeOnNewTemporalDatabaseIsLoaded != null) {
            toInvokeOnNewTemporalDatabaseIsLoaded(this, new NewDatabaseIsLoadedEventArgs());
        }
    }

    protected virtual void OnNewPersistentDatabaseIsLoaded() {
        // Safely copies delegate being invoked to a new var called 'toInvokeOnNewPersistentDatabaseIsLoaded'
        EventHandler<NewDatabaseIsLoadedEventArgs> toInvokeOnNewPersistentDatabaseIsLoaded = this.NewPersistentDatabaseIsLoaded;
        if (toInvokeOnNewPersistentDatabaseIsLoaded != null) {
            toInvokeOnNewPersistentDatabaseIsLoaded(this, new NewDatabaseIsLoadedEventArgs());
        }
    }

    protected virtual void OnNewNonIDSpecificPersistentDatabaseIsLoaded() {
        // Safely copies delegate being invoked to a new var called 'toInvokeOnNewNonIDSpecificPersistentDatabaseIsLoaded'
        EventHandler<NewDatabaseIsLoadedEventArgs> toInvokeOnNewNonIDSpecificPersistentDatabaseIsLoaded = this.NewNonIDSpecificPersistentDatabaseIsLoaded;
        if (toInvokeOnNewNonIDSpecificPersistentDatabaseIsLoaded != null) {
            toInvokeOnNewNonIDSpecificPersistentDatabaseIsLoaded(this, new NewDatabaseIsLoadedEventArgs());
        }
    }
    #endregion

    #region Non-Event Methods
    public void Init() {
        // This runs from the constructor, so the stores exist before Start or any GetValueInstance
        // call.
        database = new Database();
        this._lastSavedTemporalDatabase = new Dictionary<string, BaseSakuraVariableInstance>();
    }

    protected void Start() {
        // Loading happens before the autosave timer starts, so the first autosave cannot write
        // empty stores over the saved files.
        LoadSavedValues();

        if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveEnabled) {
            if (IsInvoking("AutoSave")) {
                ResetAutoSaveCountdown();
            }
            else {
                InvokeRepeating("AutoSave", GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer, GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer);
            }
        }
    }
    #endregion
}
