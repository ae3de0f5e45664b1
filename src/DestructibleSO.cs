/*
 * Unlockable asset whose only data is a Destructible reference.
 */
using UnityEngine;

public class DestructibleSO : UnlockableSO
{
	#region attributes
	public Destructible destructible;
	#endregion
	#region properties
	#endregion

	#region methods
	#endregion

}
