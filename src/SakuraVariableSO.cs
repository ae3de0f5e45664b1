/*
 * Describes one typed variable asset: its starting value, an optional allowed range, and editor
 * menu actions that reset that range. Reads and writes of SimulatedLocalValue go through
 * CentralDatabase.GetValueInstance, which returns the stored instance for this variable's key,
 * loading it from a save file or creating it from initialValue on first use. The implicit
 * conversion, CompareTo and ToString use initialValue, not the stored value. Equality depends on
 * iD alone.
 */
using System;
using Sakura;
using UnityEngine;

/// <summary>
/// The base ScriptableObject of the Sakura Framework's Database Architecture
/// Defines the main abstractions, characteristics and behaviours of a specific 'ScriptableObject Variable' working in
/// 		the Database Sytem
/// </summary>
[Serializable]       
public class SakuraVariableSO<ValueType> : BaseSakuraVariableSO, IEquatable<SakuraVariableSO<ValueType>>, IComparable<SakuraVariableSO<ValueType>> where ValueType : IComparable<ValueType>, IEquatable<ValueType> {
	#region Inspector Values
	[Header("Variable Value Constraints")]
	public ValueType initialValue;
	/// <summary>
	/// true if the <variable>maxAllowedValue</variable> and the <variable>minAllowedValue</variable> values are in effect
	/// </summary>
	public bool hasValidRangeValues = false;
	/// <summary>
	/// Clamp treats these as inclusive bounds; the templates and Init reset both to
	/// default(ValueType).
	/// </summary>
	public ValueType minAllowedValue;
	public ValueType maxAllowedValue;
	#endregion

	#region Ctor
	public SakuraVariableSO() {
		this.Init();
	}
	#endregion

	#region Properties
	/// <summary>
	/// Each access looks the instance up again, so after a reload or save-file change the value
	/// comes from whichever store CentralDatabase now holds. The getter reaches ValueType through
	/// the instance's implicit operator.
	/// </summary>
	public ValueType SimulatedLocalValue {
		get {
			return (CentralDatabase.Instance.GetValueInstance<SakuraVariableInstance<ValueType>, ValueType>(this));
		}
		set {
			// SakuraVariableInstance ignores this write while IsInstanceValueFrozen is true, so a
			// frozen variable keeps its stored value.
			CentralDatabase.Instance.GetValueInstance<SakuraVariableInstance<ValueType>, ValueType>(this).InstanceValue = value;
		}
	}
	#endregion

	#region Ctxt Menu
	[ContextMenu("Set Template -> Temporal", false, 3)]
	protected override void TemporalTemplate() {
		base.TemporalTemplate();
		// The base call always runs, but the range is cleared only while hasBeenInitialized is
		// false.
		if (!this.hasBeenInitialized) {
			this.hasValidRangeValues = false;
			this.minAllowedValue = default(ValueType);
			this.maxAllowedValue = default(ValueType);
		}
	}
	[ContextMenu("Set Template -> Persistent", false, 4)]
	protected override void PersistentTemplate() {
		base.PersistentTemplate();
		if (!this.hasBeenInitialized) {
			this.hasValidRangeValues = false;
			this.minAllowedValue = default(ValueType);
			this.maxAllowedValue = default(ValueType);
		}
	}
	[ContextMenu("Set Template -> HardCoded", false, 5)]
	protected override void HardcodedTemplate() {
		base.HardcodedTemplate();
		if (!this.hasBeenInitialized) {
			this.hasValidRangeValues = false;
			this.minAllowedValue = default(ValueType);
			this.maxAllowedValue = default(ValueType);
		}
	}
	[ContextMenu("Reset Values", false, 6)]
	protected override void ResetValues() {
		base.ResetValues();
		if (!this.hasBeenInitialized) {
			this.hasValidRangeValues = false;
			this.minAllowedValue = default(ValueType);
			this.maxAllowedValue = default(ValueType);
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Clamps the value of <param>currentValue</param> to the respective maximum or minimum allowed values
	/// </summary>
	/// <param name="currentValue">The current value to be clamped.</param>
	public ValueType Clamp(ValueType currentValue) {
		// With min 0 and max 10, -3 returns 0 and 12 returns 10, while 5 or 10 come back
		// unchanged.
		if (currentValue.CompareTo(this.minAllowedValue) < 0) {
			return (this.minAllowedValue);
		}
		if (currentValue.CompareTo(this.maxAllowedValue) > 0) {
			return (this.maxAllowedValue);
		}

		return (currentValue);
	}

	/// <summary>
	/// Called from the constructor; base.Init runs first, and then these defaults are set.
	/// </summary>
	protected override void Init() {
		// Add BaseClass initializes of members here
		base.Init();
		this.initialValue = default(ValueType);
		this.hasValidRangeValues = false;
		this.minAllowedValue = default(ValueType);
		this.maxAllowedValue = default(ValueType);
	}
	#endregion

	#region Operator Overloads
	/// <summary>
	///  Allows for an implicit conversion to ValueType
	/// </summary>
	public static implicit operator ValueType(SakuraVariableSO<ValueType> someSakuraVariable) { return someSakuraVariable.initialValue; }
	#endregion

	#region Overrides
	/// <summary>
	/// Shows initialValue as the local value, not the value held in the database.
	/// </summary>
	public override string ToString() {
		return ("[Name: \"" + this.variableName +
			"\" | Type: \"" + typeof(ValueType).Name +
			"\" | Containing Collection Name: \"" + (this.containingCollection ? this.containingCollection.groupName : "Not Set") +
			"\" | Local Value: \"" + this.initialValue +
			"\" | Allowed Value Range: \"" + 
			(this.hasValidRangeValues ? ("(Min: " + this.minAllowedValue + " - Max: "+ this.maxAllowedValue + ")") : "Any Value Is Allowed") +
			"\" | Persistence Type: \"" + this.persistenceType.ToString() +
			"\" | Load Type: \"" + this.loadType.ToString() +
			"\" | Frozen Persistence: \"" + this.frozenPersistence.ToString() +
			"\" | Initial Frozen Value: \"" + this.initialFrozenValue.ToString() +
			"\" | Is Hardcoded?: \"" + this.isHardcoded.ToString() +
			"\" | Is Affected By Player ID?: \"" + this.isAffectedByPlayerID.ToString() +
			"\" | ID: \"" + this.iD + "\"]");
	}
	#endregion

	#region IEquatable<SakuraVariable_T> Implementation
	/// <summary>
	/// Two assets with the same iD are equal even if their values or ranges differ.
	/// </summary>
	public bool Equals(SakuraVariableSO<ValueType> other) {
		return (this.iD.Equals(other.iD));
	}
	#endregion

	#region IComparable<SakuraVariable_T> Implementation
	/// <summary>
	/// Orders by initialValue, so two assets with equal values but different iDs compare as 0 yet
	/// are not Equals.
	/// </summary>
	public int CompareTo(SakuraVariableSO<ValueType> other) {
		return (this.initialValue.CompareTo(other.initialValue));
	}
	#endregion
}
