using System;
using Sakura;
using UnityEngine;

/// <summary>
/// The Base Class representation of Sakura Variable Instances
/// </summary>
[Serializable]
public abstract class BaseSakuraVariableInstance : CustomBaseClass, ICloneable {
	#region ICloneable Implementation
    /// <summary>
    /// Implementations back the deep clones of the stores used as temporal snapshots.
    /// </summary>
    public abstract object Clone();
	#endregion
}

/// <summary>
/// The Polymorphic Representation of Sakura Variable Instances, corresponding to the correct 'TValue' that it stores.
/// </summary>
[Serializable]
public class SakuraVariableInstance<TValue> : BaseSakuraVariableInstance where TValue : IComparable<TValue>, IEquatable<TValue> {
	#region Serializable Members
	/// <summary>
	/// The value is private and changes only through InstanceValue, which respects the frozen flag.
	/// </summary>
	private TValue _instanceValue;
		
	#endregion

	#region Non-Serializable Automatic Properties
	public bool IsInstanceValueFrozen { get; set; }
	#endregion

	#region Ctors
	public SakuraVariableInstance(SakuraVariableSO<TValue> baseSO) {
		// The value is assigned before the frozen flag, so a variable created frozen still
		// receives its initial value.
		this.InstanceValue = baseSO.initialValue;
		this.IsInstanceValueFrozen = baseSO.initialFrozenValue;
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SakuraVariableInstance{T_K}" /> class with a specific <param>instanceValue</param> and a specified <param>isInstanceValueFrozen</param> flag.
	/// </summary>
	/// <param name="instanceValue">The instance value to be created.</param>
	/// <param name="isInstanceValueFrozen">if set to <c>true</c> [is instance value frozen].</param>
	public SakuraVariableInstance(TValue instanceValue, bool isInstanceValueFrozen) {
		InstanceValue = instanceValue;
		IsInstanceValueFrozen = isInstanceValueFrozen;
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SakuraVariableInstance{T_K}" /> class with a specific <param>instanceValue</param> and defaults the <param>isInstanceValueFrozen</param> flag to false.
	/// </summary>
	/// <param name="instanceValue">The instance value to be created.</param>
	public SakuraVariableInstance(TValue instanceValue) {
		InstanceValue = instanceValue;
		IsInstanceValueFrozen = false;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SakuraVariableInstance{T_K}" /> class with the default instance values.
	/// </summary>
	public SakuraVariableInstance() {
		InstanceValue = default(TValue);
		IsInstanceValueFrozen = false;
	}
	#endregion

	#region Public Methods (Implicit/Explicit operator overloads)
	/// <summary>
	/// Implicit cast operator overload
	/// </summary>
	/// <param name="someSakuraVariable">The variable to extract its value from.</param>
	/// <returns>a new TValue object with the information in the SakuraVariableInstance supplied</returns>
	public static implicit operator TValue(SakuraVariableInstance<TValue> someSakuraVariable) {
		// Throws NullReferenceException when given null.
		return (someSakuraVariable.InstanceValue);
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets or sets the instance value.
	/// </summary>
	/// <value>
	/// The instance value.
	/// </value>
	public TValue InstanceValue {
		get {
			return (this._instanceValue);
		}
		set {
			// While frozen, writes are dropped without an error, and readers keep seeing the old
			// value.
			if (this.IsInstanceValueFrozen) {
				return;
			}
			this._instanceValue = value;
		}
	}
	#endregion

	#region Overrides
	public override string ToString() {
		return ("[Current LocalValue: " + _instanceValue + ", Frozen LocalValue: " + this.IsInstanceValueFrozen + "]");
	}
	#endregion

	#region ICloneable Implementation
	public override object Clone() {
		// This is a shallow copy: a reference-type TValue stays shared between the clone and the
		// original.
		return (this.MemberwiseClone());
	}
	#endregion
}
