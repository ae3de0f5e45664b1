/*
 * Declares the endless-mode menu, which holds its settings and level-to-load information and
 * offers play, unlocks, leaderboards and back actions.
 */
using UnityEngine;

public interface IMenuEndless : IMenuScreen {

	MenuEndlessSettingsSO Settings { get; set; }
	LevelToLoadInformation EndlessLevelToLoad { get; set; }
	void Show(LevelToLoadInformation endlessInformation);
	void OnPlayButtonPressed();
	void OnUnlocksPressed();
	void OnLeaderBoardsPressed();
	void ShowUnlocks();
	void OnBackPressed();
	void ShowLevelSelector();

}
