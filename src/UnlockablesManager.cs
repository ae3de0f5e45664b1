using System.Collections.Generic;
using Sakura;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the unlocks screen for one endless level: picks the current mission, pages the mission
/// buttons and fills the detail panel.
/// </summary>
public class UnlockablesManager: CustomMonoBehaviour, IUnlockablesManager
{
	#region Variables
	#region PrivateComponents
	#endregion
	#region Pre-Defined
	[Header("Pre-Defined")]
	[SerializeField]
	private UnlockablesManagerSettingsSO _settings;

	[SerializeField]
	private Image _selectedItemImage;

	[SerializeField]
	private Text _selectedItemTitle, _unlocksScreenTitle, _selectedItemDescription;

	[SerializeField]
	private GameObject _leftArrow, _rightArrow;

	[SerializeField]
	private List<UnlockableMissionButton> _missionButtons;
	#endregion
	#region Runtime-Definable
	[Header("Runtime Definable")]
	[ReadOnly]
	[Tooltip("Holds a reference to the mission that is currently being completed.\n\nWhen this variable becomes null it means that all release missions have been completed.")]
	[SerializeField]
	private UnlockableMission _currentMission;

	[ReadOnly]
	[SerializeField]
	private List<UnlockableMission> _releaseMissions;
	#endregion
	#region PrivateValues
	/// <summary>
	/// Holds 1-based mission positions, both ends inclusive; with 4 buttons and 10 missions the
	/// pages are 1-4, 5-8 and 9-10.
	/// </summary>
	private RangedInt _displayedMissions = new RangedInt(0, 0);

	public enum EButtonsToShow
	{
		Default = 0,
		Previous = -1,
		Next = 1
	}
	#endregion
	#endregion

	#region Methods
	#region HelperMethods
	#endregion
	#region PublicMethods
	public UnlockableMission CurrentMission
	{
		get { return _currentMission; }
		set { _currentMission = value; }
	}
	public bool AllReleaseUnlockablesAcquired
	{
		get { return Singleton<ReleaseManager>.Instance.settings.CurrentReleaseUnlockableMissions.Count == 0; }
	}
	public UnlockablesManagerSettingsSO Settings
	{
		get { return _settings; }
		set { _settings = value; }
	}
	public Image SelectedItemImage
	{
		get { return _selectedItemImage; }
		set { _selectedItemImage = value; }
	}
	public Text SelectedItemTitle
	{
		get { return _selectedItemTitle; }
		set { _selectedItemTitle = value; }
	}
	public Text SelectedItemDescription
	{
		get { return _selectedItemDescription; }
		set { _selectedItemDescription = value; }
	}
	public GameObject LeftArrow
	{
		get { return _leftArrow; }
		set { _leftArrow = value; }
	}
	public GameObject RightArrow
	{
		get { return _rightArrow; }
		set { _rightArrow = value; }
	}
	public bool AreTherePreviousMissions
	{
		// A page starting after position 1 means at least one page lies before it.
		get { return _displayedMissions.min > 1; }
	}
	public bool AreThereMoreMissions
	{
		// Compares against the last shown position, so a final short page such as 9-10 of 10 hides
		// the right arrow.
		get { return _displayedMissions.max < _releaseMissions.Count; }
	}
	public bool AllEndlessReleaseMissionsCleared
	{
		get
		{
			// Go through all the missions in this endless levels...
			for (int i = 0; i < _releaseMissions.Count; ++i)
			{
				// If any of these missions are still locked, this method should return false
				if (!_releaseMissions[i].clearReward.unlocked.SimulatedLocalValue)
				{
					return false;
				}
			}

			// Return true if all these missions are completed
			return true;
		}
	}
	public Text UnlocksScreenTitle
	{
		get { return _unlocksScreenTitle; }
		set { _unlocksScreenTitle = value; }
	}
	#endregion
	#region MonoMethods
	void Awake()
	{
		ServiceLocator.UnlockablesManager = this;
	}
	/// <summary>
	/// Runs after Awake has registered the manager, so the detail panel starts on the current
	/// mission, or on the last one when all are cleared.
	/// </summary>
	void Start () 
	{
		if (CurrentMission == null)
		{
			if (AllEndlessReleaseMissionsCleared)
			{
				// Show the last release mission on the missions screen
				OnUnlockableMissionButtonPressed(_releaseMissions[_releaseMissions.Count - 1]);
			}
		}
		else
			OnUnlockableMissionButtonPressed(CurrentMission);

		// Apply changes to the interface for the missions currently being shown (If the mission button manager is set to show missions)
		ShowLevels(EButtonsToShow.Default);
	}
	#endregion
	#region CoroutineMethods
	#endregion
	#region EventMethods
	/// <summary>
	/// Only the current mission can be cleared, so missions of a level are completed strictly in
	/// list order.
	/// </summary>
	public void AttemptToUnlockReward(int level, uint score)
	{
		// If there is no current mission...
		if (CurrentMission == null)
		{
			MenuLevelResults.Instance.PrepareEndlessLevelEnd(false, null);
			return;
		}
		
		// Make sure the target level AND the target score have been achieved...
		// Make sure the level number is the same as the current mission's
		if (CurrentMission.levelNumber == level && score >= CurrentMission.targetScore)
		{
			// The flag is set before the results screen is prepared and before the next current
			// mission is searched, so the loop below skips this one.
			CurrentMission.clearReward.unlocked.SimulatedLocalValue = true;
			MenuLevelResults.Instance.PrepareEndlessLevelEnd(true, CurrentMission.rewardImage);

			// Since the reward's been granted, make sure there is no current mission anymore...
			CurrentMission = null;

			// Update the current mission if there are any other missions this endless level
			for (int i = 0; i < _releaseMissions.Count; ++i)
			{
				UnlockableMission mission = _releaseMissions[i];
				if (!mission.clearReward.unlocked.SimulatedLocalValue)
				{
					CurrentMission = mission;
					break;
				}
			}
		}
		else
		{
			MenuLevelResults.Instance.PrepareEndlessLevelEnd(false, null);
        }
		
	}
	public void ShowNextMissions()
	{
		ShowLevels(EButtonsToShow.Next);
	}
	public void ShowPreviousMissions()
	{
		ShowLevels(EButtonsToShow.Previous);
	}
	/// <summary>
	/// Reloads the missions for the chosen level and resets paging to the first page.
	/// </summary>
	public void Initialize(LevelToLoadInformation levelToShow)
	{
		// Load the lists of release missions
		_releaseMissions = Singleton<ReleaseManager>.Instance.settings.AllReleaseMissionsForLevel(levelToShow.levelNumber);

		// Load the remaining release missions for the given level reward
		List<UnlockableMission> remainingReleaseMissions = Singleton<ReleaseManager>.Instance.settings.RemainingReleaseMissionsForLevel(levelToShow.levelNumber);

		// Get the title for the endless level being shown
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("Endless ");
		sb.Append(levelToShow.endlessName);
		sb.Append(" Unlocks");
		_unlocksScreenTitle.text = sb.ToString();

		// If there are any missions to complete on this level...
		if (remainingReleaseMissions.Count > 0)
		{
			// Store a reference to the first one on the current mission...
			CurrentMission = remainingReleaseMissions[0];
		}
		else
		{
			CurrentMission = null;
		}

		// Apply changes to the interface for the missions currently being shown (If the mission button manager is set to show missions)
		ShowLevels(EButtonsToShow.Default);
	}
	/// <summary>
	/// Moves the window by whole pages; Previous has no lower clamp, so it relies on the left arrow
	/// being hidden on the first page.
	/// </summary>
	public void UpdateDisplayedMissions(EButtonsToShow newLevelsToShow)
	{
		// Store the amount of mission buttons the canvas has so we know how many levels to show between this change...
		var buttonCount = _missionButtons.Count;
		var releaseCount = _releaseMissions.Count;

		// Check the value for the sort button that was sent to this method...
		switch (newLevelsToShow)
		{
			// Restart the displayedLevels to the default value
			case (EButtonsToShow.Default):
				_displayedMissions.min = 1;

				// If we have less release missions than what can be shown on screen, show those instead
				if (buttonCount > _releaseMissions.Count)
				{
					// With fewer missions than buttons, e.g. 3 missions and 4 buttons, the first
					// page is 1-3.
					_displayedMissions.max = releaseCount;
				}
				// Otherwise, show the new min as the amount of missions being shown
				else
					_displayedMissions.max = buttonCount;
				
				break;
			// Display previous missions
			case (EButtonsToShow.Previous):
				// Substract levels that are being added
				_displayedMissions.min -= buttonCount;
				_displayedMissions.max -= buttonCount;
				break;
			// Display next missions
			case (EButtonsToShow.Next):
				// Change the first level to display
				_displayedMissions.min += buttonCount;

				// If trying to go further than the final mission...
				if (_displayedMissions.max + buttonCount > releaseCount)
				{
					// Clamp the max so its never higher than the total amount of missions for this endless level
					_displayedMissions.max = releaseCount;
				}
				else
					_displayedMissions.max += buttonCount;

				break;
			default:
				break;
		}
	}
	/// <summary>
	/// The range is updated first because the arrow states and the button contents all read it.
	/// </summary>
	public void ShowLevels(EButtonsToShow newLevelsToShow)
	{
		UpdateDisplayedMissions(newLevelsToShow);

		// Show or hide the arrow buttons
		_leftArrow.gameObject.SetActive(AreTherePreviousMissions);
		_rightArrow.gameObject.SetActive(AreThereMoreMissions);

		// Init all the missionButtons
		for (int i = 0; i < _missionButtons.Count; ++i)
		{
			int nextMission = _displayedMissions.min + i;

			// If we are being told to show levels that don't even exist ATM...
			if (nextMission > _releaseMissions.Count)
			{
				// Just hide this button
				_missionButtons[i].gameObject.SetActive(false);
			}
			else
			{
				// Show the target button
				_missionButtons[i].gameObject.SetActive(true);
				_missionButtons[i].Initialize(_releaseMissions[nextMission - 1]); // Substract one because missions for players are shown as 1 + the actual mission value for a var (So mission 3 would actually be used to access the third item on a list, meaning it's 2, the third item from an index's point of view
			}
		}
	}
	public void OnUnlockableMissionButtonPressed(UnlockableMission missionOfPressedButton)
	{
		// If the mission that has been selected has been unlocked or is the current mission...
		if (missionOfPressedButton.clearReward.unlocked.SimulatedLocalValue ||
			missionOfPressedButton.Equals(CurrentMission))
		{
			// Show the name of this mission's reward, the description, image and rotation
			_selectedItemTitle.text = missionOfPressedButton.rewardName;
			_selectedItemDescription.text = missionOfPressedButton.challengeDescription;
			_selectedItemImage.sprite = missionOfPressedButton.rewardImage;

			_selectedItemImage.rectTransform.localRotation = Quaternion.Euler(0, 0, missionOfPressedButton.rewardImageRotation);
			_selectedItemImage.rectTransform.localScale = Vector3.one * missionOfPressedButton.rewardImageScale;
		}
		else
		{
			// If the mission hasn't been unlocked, show the appropriate name and description for it
			_selectedItemTitle.text = Settings.lockedRewardName;
			_selectedItemDescription.text = Settings.lockedMissionDescription;
			_selectedItemImage.sprite = Settings.lockedMissionRewardSprite;

			_selectedItemImage.rectTransform.localRotation = Quaternion.identity;
			_selectedItemImage.rectTransform.localScale = Vector3.one;
		}
		
	}
	#endregion
	#endregion
}
