/*
 * Scene component with no members beyond its CustomMonoBehaviour base.
 */
using Sakura;
using UnityEngine;

public class ItemManager : CustomMonoBehaviour
{
	#region inspector
	#endregion

	#region attributes
	#endregion

	#region properties
	#endregion

	#region methods
	#endregion

}
