/*
 * Holds what the unlocks screen shows for a mission that is not yet revealed. UnlockablesManager
 * uses the sprite, name and description when a locked mission is selected, and
 * UnlockableMissionButton uses the sprite on locked buttons and the lock graphic on the current
 * mission's button.
 */
using UnityEngine;

public class UnlockablesManagerSettingsSO : Sakura.CustomScriptableObject
{
	#region Variables
	[SerializeField]
	[Tooltip("Graphic that will be used to hide the current mission reward until it is completed and unlocked.\n\nSuggestion: A (?) graphic.")]
	public Sprite lockedMissionRewardSprite;

	[Tooltip("Lock graphic that will be shown in a corner in the scenario the current mission has yet to be unlocked.")]
	public Sprite currentMissionRewardLock;


	[SerializeField]
	[TextArea(2, 3)]
	[Tooltip("Description that will be displayed when attempting to see a MISSION that has yet to be unlocked.")]
	public string lockedMissionDescription = "Beat the previous challenges for this one to appear!";

	[SerializeField]
	[Tooltip("Name of that will be used to hide the current mission and locked missions' reward name.")]
	public string lockedRewardName = "?????";
	#endregion
}
