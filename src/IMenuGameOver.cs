/*
 * Declares the game-over menu. Retry and quit each have press, interstitial-attempt, schedule and
 * load methods, and OnShowGameOver matches the IMenuGameOverAudios handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public interface IMenuGameOver : IMenuScreen {

	void OnRetryPressed();
	void RetryButtonTryInterstitial();
	void ScheduleReloadLevel();
	void ReloadLevel();
	void OnQuitPressed();
	void QuitButtonTryInterstitial();
	void ScheduleLoadMainMenu();
	void LoadMainMenu();
	event Action OnShowGameOver;

}

public interface IMenuGameOverAudios {

	void OnShowGameOver();

}
