/*
 * Asset for one reward; its unlocked flag, read and set through SimulatedLocalValue, marks the
 * reward as earned.
 */
using UnityEngine;
using Sakura;

public class UnlockableSO : CustomScriptableObject
{
	#region Variables
	#region PrivateComponents
	#endregion
	#region Pre-Defined
	public SakuraBoolSO unlocked;
	#endregion
	#region Runtime-Definable
	#endregion
	#region PrivateValues
	#endregion
	#endregion

	#region Methods
	#region PublicMethods
	#endregion
	#endregion
}
