using Sakura;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One paged slot in the missions grid; shows the real reward for cleared and current missions and
/// a generic sprite for locked ones.
/// </summary>
public class UnlockableMissionButton : CustomMonoBehaviour
{
	#region Variables
	#region PrivateComponents
	#endregion
	#region Pre-Defined
	[Header("Pre-Defined")]
	[SerializeField]
	private Image _buttonImage;

	[SerializeField]
	[Tooltip("Graphic of the bottom left corner that will display the clear state of the current mission. Empty when it has been cleared, and a tiny lock when it hasn't.")]
	private Image _miniLockImage;
	#endregion
	#region Runtime-Definable
	[SerializeField]
	[Header("Runtime-Definable")]
	[ReadOnly]
	private UnlockableMission _loadedMission;
	#endregion
	#region PrivateValues
	#endregion
	#endregion

	#region Methods
	#region PublicMethods
	/// <summary>
	/// Every branch sets sprite, lock, rotation and scale, because buttons are reused across pages
	/// and would otherwise keep the previous mission's look.
	/// </summary>
	public void Initialize(UnlockableMission mission)
	{
		// Store the received mission
		_loadedMission = mission;

		// If the mission hasn't been cleared...
		if (!mission.clearReward.unlocked.SimulatedLocalValue)
		{
			// Check if it's the current mission or not
			if (!mission.Equals(ServiceLocator.UnlockablesManager.CurrentMission))
			{
				// Hide the overlay lock
				_miniLockImage.gameObject.SetActive(false);

				// Show the generic image
				_buttonImage.sprite = ServiceLocator.UnlockablesManager.Settings.lockedMissionRewardSprite;

				// Reset transform values
				_buttonImage.rectTransform.localRotation = Quaternion.identity;
				_buttonImage.rectTransform.localScale = Vector3.one;
			}
			else
			{
				// Update the button image so it shows the real image
				_buttonImage.sprite = mission.rewardImage;

				// Show the current mission's lock
				_miniLockImage.gameObject.SetActive(true);
				_miniLockImage.sprite = ServiceLocator.UnlockablesManager.Settings.currentMissionRewardLock;

				// Set the transform values for the current mission
				_buttonImage.rectTransform.localRotation = Quaternion.Euler(0, 0, mission.rewardImageRotation);
				_buttonImage.rectTransform.localScale = Vector3.one * mission.rewardImageScale;
			}
		}
		else
		{
			// Update the button image so it shows the real image
			_buttonImage.sprite = mission.rewardImage;

			// Make sure no lock is showing on the corner
			_miniLockImage.gameObject.SetActive(false);

			// Set the transform values
			_buttonImage.rectTransform.localRotation = Quaternion.Euler(0, 0, mission.rewardImageRotation);
			_buttonImage.rectTransform.localScale = Vector3.one * mission.rewardImageScale;
		}
	}

	public void ButtonPressed()
	{
		// Tell the manager that this button has been pressed and show the details of itself
		ServiceLocator.UnlockablesManager.OnUnlockableMissionButtonPressed(_loadedMission);
	}
	#endregion
	#endregion
}
