/*
 * Inspector-edited data for one mission: reaching targetScore on levelNumber unlocks clearReward,
 * and the reward fields set how its image is shown.
 */
using Sakura;
using UnityEngine;

[System.Serializable]
public class UnlockableMission : CollapsableListItem
{
	[Tooltip("Name of the unlockable that will be rewarded once the mission is completed.\n\nThis name will be displayed in the unlockables menu.")]
	public string rewardName;

	[Tooltip("Description of the mission that needs to be cleared in order to unlock clearReward.\n\nThis description will be shown below the rewardName.")]
	public string challengeDescription;

	[Tooltip("Minimum required release needed for this UnlockableMission to ever become available.")]
	public int minimumRelease;

	/// <summary>
	/// AttemptToUnlockReward in UnlockablesManager requires an exact match with the finished
	/// level's number.
	/// </summary>
	[Tooltip("LevelInformation number whose's score will be checked to see if the targetScore has been accomplished to complete the current UnlockableMission.")]
	public int levelNumber;

	/// <summary>
	/// Compared with &gt;=, so equalling the target is enough.
	/// </summary>
	[Tooltip("Score that needs to be achieved in order to obtain the clearReward.\n\nNOTE: This score isn't actually the max achieved score, but instead, a score that needs to be achieved once this UnlockableMission becomes active. It might be a good idea to clarify this in the challengeDescription.")]
	public uint targetScore;

	[Tooltip("Graphics that will be shown once the clearReward has been acquired by completing this UnlockableMission.")]
	public Sprite rewardImage;

	/// <summary>
	/// Applied as a z-axis Euler angle in degrees to the image's RectTransform.
	/// </summary>
	[Tooltip("Rotation that should be applied to the rewardImage as said graphic needs.")]
	public float rewardImageRotation;

	/// <summary>
	/// Its unlocked flag is what the managers read to tell whether the mission is cleared.
	/// </summary>
	[Tooltip("Reward that will be granted upon getting the targetScore on the level with the levelNumber.")]
	public UnlockableSO clearReward;

	/// <summary>
	/// Multiplies a unit scale, so 1 keeps the image's size.
	/// </summary>
	[Tooltip("Scale that should be applied to the rewardImage's local scale to properly adjust with the rewardImageRotation.")]
	public float rewardImageScale = 1f;
}
