/*
 * Declares the unlockable-missions manager. It holds the current mission and settings, UI
 * references for the selected item and the screen title, paging arrows, and flags for earlier
 * missions, later missions and completion. AttemptToUnlockReward takes a level number and an
 * unsigned score, and UpdateDisplayedMissions and ShowLevels take an EButtonsToShow.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IUnlockablesManager {

	UnlockableMission CurrentMission { get; set; }
	bool AllReleaseUnlockablesAcquired{ get; }
	UnlockablesManagerSettingsSO Settings { get; set; }
	Image SelectedItemImage { get; set; }
	Text SelectedItemTitle { get; set; }
	Text SelectedItemDescription { get; set; }
	GameObject LeftArrow { get; set; }
	GameObject RightArrow { get; set; }
	bool AreTherePreviousMissions { get; }
	bool AreThereMoreMissions { get; }
	bool AllEndlessReleaseMissionsCleared { get; }

	void AttemptToUnlockReward(int level, uint score);
	void ShowNextMissions();
	void ShowPreviousMissions();
	void Initialize(LevelToLoadInformation levelToUse);
	Text UnlocksScreenTitle { get; set; }
	void UpdateDisplayedMissions(UnlockablesManager.EButtonsToShow newLevelsToShow);
	void ShowLevels(UnlockablesManager.EButtonsToShow newLevelsToShow);
	void OnUnlockableMissionButtonPressed(UnlockableMission missionOfPressedButton);

}
