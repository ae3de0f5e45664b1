/*
 * Wraps a variable asset and gets its runtime value through CentralDatabase. For a hardcoded
 * asset, reads return the asset's initialValue and writes are ignored. For any other asset, the
 * first access subscribes to the reload event of the asset's database and resolves a value
 * instance. That instance is shared with the database dictionary. A write clamps the value when
 * the asset has valid ranges and saves it at once for ImmediatePersistent assets. A database
 * reload drops the cached instance so it is resolved again.
 */
using System;
using Sakura;
using UnityEngine;

[Serializable]
public class SakuraVariable<ValueType, SOValueType> : IEquatable<SakuraVariable<ValueType, SOValueType>>
    where ValueType : IComparable<ValueType>, IEquatable<ValueType>
    where SOValueType : SakuraVariableSO<ValueType>
{
    #region Private References / Variables

    /// <summary>
    /// Filled on first use by InitializeValue and set back to null on a database reload; null means
    /// the instance has not been resolved yet.
    /// </summary>
    private SakuraVariableInstance<ValueType> _valueReference;
    [SerializeField]
    private SOValueType _sakuraVariableSOReference;
    /// <summary>
    /// Keeps the handler from being added to the database events more than once.
    /// </summary>
    bool _hasSubscribedToEvents = false;

    #endregion

    #region Constructors

    public SakuraVariable()
    {
        this._hasSubscribedToEvents = false;
    }

    public SakuraVariable(SOValueType referenceToSO)
    {
        this._sakuraVariableSOReference = referenceToSO;
        this._hasSubscribedToEvents = false;
    }

    #endregion

    #region Public Interface

    /// <summary>
    /// For a hardcoded asset the getter returns true and the setter does nothing; otherwise the
    /// instance is resolved first.
    /// </summary>
    public bool IsLocalValueFrozen
    {
        get
        {
            if (this._sakuraVariableSOReference.isHardcoded) {
                return true;
            }
            if (this._valueReference == null) {
                this.InitializeValue();
            }
            return this._valueReference.IsInstanceValueFrozen;
        }
        set
        {
            if (this._sakuraVariableSOReference.isHardcoded) {
                return;
            }
            if (this._valueReference == null) {
                this.InitializeValue();
            }
            this._valueReference.IsInstanceValueFrozen = value;
        }
    }

    public ValueType LocalValue
    {
        get
        {
            if (this._sakuraVariableSOReference.isHardcoded) {
				return this._sakuraVariableSOReference.initialValue;
            }
            // Subscribing before the instance is resolved means any later reload replaces the
            // cached instance rather than leaving it tied to the old dictionary.
            if (!this._hasSubscribedToEvents) { this.SubscribeToEvents(); }
            if (this._valueReference == null) { this.InitializeValue(); }
            return (ValueType)this._valueReference;
        }
        set
        {
            if (this._sakuraVariableSOReference.isHardcoded) {
                return;
            }
            if (!this._hasSubscribedToEvents) { this.SubscribeToEvents(); }
            if (this._valueReference == null) { this.InitializeValue(); }

            // Clamp is applied only when hasValidRangeValues is set; otherwise the value is stored
            // unchanged.
            this._valueReference.InstanceValue = this._sakuraVariableSOReference.hasValidRangeValues ? this._sakuraVariableSOReference.Clamp(value) : value;
            // Saving follows the settings: with one file per variable, only this instance is saved
            // under its key; with temporal and persistent kept apart, only the player-ID store or
            // the non-ID store is saved; otherwise both persistent stores are saved.
            if (this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.ImmediatePersistent)
            {
                if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.useOneFilePerVariable)
                {
                    CentralDatabase.Instance.SaveIndividualFile(CentralDatabase.Instance.GetDatabaseKey(this._sakuraVariableSOReference), this._valueReference);
                }
                else if (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent)
                {
                    if (this._sakuraVariableSOReference.isAffectedByPlayerID) { 
                        CentralDatabase.Instance.SavePersistentValues(); 
                    }
                    else
                    { 
                        CentralDatabase.Instance.SaveNonIDSpecificValues(); 
                    }
                }
                else
                {
                    CentralDatabase.Instance.SavePersistentAndNonIDPsersistent();
                }
            }

        }
    }

    /// <summary>
    /// Initializes the Value.
    /// </summary>
    public void InitializeValue()
    {
        // A hardcoded asset never gets an instance, so the members that use _valueReference check
        // isHardcoded first.
        if (this._sakuraVariableSOReference.isHardcoded) {
            return;
        }

        // Temporal assets use TemporalDatabase; for other assets, isAffectedByPlayerID picks
        // PersistentDatabase or NonIDSpecificPersistentDatabase. If the key is not found, a new
        // instance is added, so later wrappers for the same asset share it.
        if (this._sakuraVariableSOReference.loadType == BaseSakuraVariableSO.EVariableLoadType.LoadScriptableObjectInitialValue)
        {
            BaseSakuraVariableInstance baseVariableInstance = null;
            string databaseKeyString = CentralDatabase.Instance.GetDatabaseKey(this._sakuraVariableSOReference);
            if ((this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal ?
                    CentralDatabase.Instance.database.TemporalDatabase :
                    this._sakuraVariableSOReference.isAffectedByPlayerID ?
                            CentralDatabase.Instance.database.PersistentDatabase :
                            CentralDatabase.Instance.database.NonIDSpecificPersistentDatabase).TryGetValue(databaseKeyString, out baseVariableInstance))
            {
                // The stored entry must be a SakuraVariableInstance of the same value type, or
                // this cast throws InvalidCastException.
                this._valueReference = (SakuraVariableInstance<ValueType>)baseVariableInstance;
            }
            else
            { 
                this._valueReference = new SakuraVariableInstance<ValueType>(this._sakuraVariableSOReference);
                (this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal ?
                    CentralDatabase.Instance.database.TemporalDatabase :
                    this._sakuraVariableSOReference.isAffectedByPlayerID ?
                            CentralDatabase.Instance.database.PersistentDatabase :
                            CentralDatabase.Instance.database.NonIDSpecificPersistentDatabase).Add(databaseKeyString, this._valueReference);
            }
        }
        else
        {
            // Other load types hand the lookup over to CentralDatabase.GetValueInstance.
            this._valueReference = CentralDatabase.Instance.GetValueInstance<SakuraVariableInstance<ValueType>, ValueType>(this._sakuraVariableSOReference);
        }

        // Process the previous saved state of the variable.
        if (this._sakuraVariableSOReference.frozenPersistence) { return; }
        // Runs only when frozenPersistence is false. Without the UseIgnoreChanges debug flag the
        // instance is unfrozen. With the flag, the instance is frozen only if the matching ignore
        // flag is set (temporal or persistent, by the asset's type) and the asset's iD is in the
        // ignore dictionary.
        this.IsLocalValueFrozen = (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.debugMaster & SaveFileSettingsSO.EDebugSettings.UseIgnoreChanges) == SaveFileSettingsSO.EDebugSettings.None
            ? false
            : this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal
                ? (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.ignoreChanges & SaveFileSettingsSO.EIgnoreChanges.IgnoreTemporalChanges) != SaveFileSettingsSO.EIgnoreChanges.None
                    ? GameSettingsManager.Instance.saveFileSettings.IsValueInIgnoreDictionary(this._sakuraVariableSOReference.iD)
                    : false
                : (GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.ignoreChanges & SaveFileSettingsSO.EIgnoreChanges.IgnorePersistentChanges) != SaveFileSettingsSO.EIgnoreChanges.None
                    ? GameSettingsManager.Instance.saveFileSettings.IsValueInIgnoreDictionary(this._sakuraVariableSOReference.iD)
                    : false;

    }

    /// <summary>
    /// Drops the cached instance, which may belong to the replaced dictionary, and resolves it
    /// again from the new one.
    /// </summary>
    public void OnNewDatabaseIsLoaded(object sender, NewDatabaseIsLoadedEventArgs e)
    {
        this._valueReference = null;
        this.InitializeValue();
    }

    /// <summary>
    /// Picks the one event that matches the dictionary InitializeValue reads from, so only a reload
    /// of that database resets this wrapper.
    /// </summary>
    public void SubscribeToEvents()
    {
        if (this._sakuraVariableSOReference.isHardcoded) {
            return;
        }
        if (!this._hasSubscribedToEvents)
        {
            if (this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal)
            {
                CentralDatabase.Instance.NewTemporalDatabaseIsLoaded += OnNewDatabaseIsLoaded;
            }
            else if (!this._sakuraVariableSOReference.isAffectedByPlayerID)
            {
                CentralDatabase.Instance.NewNonIDSpecificPersistentDatabaseIsLoaded += OnNewDatabaseIsLoaded;
            }
            else
            {
                CentralDatabase.Instance.NewPersistentDatabaseIsLoaded += OnNewDatabaseIsLoaded;
            }
            this._hasSubscribedToEvents = true;
        }
    }

    /// <summary>
    /// Removes the handler from the event chosen by the asset's current settings. It matches
    /// SubscribeToEvents only if the persistence type and isAffectedByPlayerID have not changed
    /// since subscribing.
    /// </summary>
    public void UnsubscribeFromEvents()
    {
        if (this._sakuraVariableSOReference.isHardcoded) {
            return;
        }
        if (this._hasSubscribedToEvents)
        {
            if (this._sakuraVariableSOReference.persistenceType == BaseSakuraVariableSO.EVariablePersistenceType.Temporal)
            {
                CentralDatabase.Instance.NewTemporalDatabaseIsLoaded -= OnNewDatabaseIsLoaded;
            }
            else if (!this._sakuraVariableSOReference.isAffectedByPlayerID)
            {
                CentralDatabase.Instance.NewNonIDSpecificPersistentDatabaseIsLoaded -= OnNewDatabaseIsLoaded;
            }
            else
            {
                CentralDatabase.Instance.NewPersistentDatabaseIsLoaded -= OnNewDatabaseIsLoaded;
            }
            this._hasSubscribedToEvents = false;
        }
    }

    #endregion

    #region Call Operator Overloads

    /// <summary>
    /// Reads through LocalValue, so the same subscription and resolution on first use apply. A null
    /// wrapper throws NullReferenceException.
    /// </summary>
    public static implicit operator ValueType(
            SakuraVariable<ValueType, SOValueType> someVariable)
    {
        return someVariable.LocalValue;
    }

    /// <summary>
    /// Reading both properties can resolve the instance and subscribe to events as a side effect.
    /// </summary>
    public override string ToString()
    {
        return "[Current LocalValue: " + this.LocalValue + " | Frozen LocalValue: " + this.IsLocalValueFrozen + " | SO Reference: " + this._sakuraVariableSOReference + "]\n";
    }

    public bool Equals(SakuraVariable<ValueType, SOValueType> other)
    {
        if (other == null)
        {
            return false;
        }
        else
        {
            // Two wrappers are equal when their assets have equal iD values, whatever their
            // current values.
            return this._sakuraVariableSOReference.iD.Equals(other._sakuraVariableSOReference.iD);
        }
    }

    #endregion

}
