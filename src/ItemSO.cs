/*
 * Unlockable asset holding the Item to spawn, which crates draw by weight.
 */
using UnityEngine;

public class ItemSO : UnlockableSO
{
	#region inspector
	public Item item;
	#endregion

	#region attributes
	#endregion

	#region properties
	#endregion

	#region methods
	#endregion
}
