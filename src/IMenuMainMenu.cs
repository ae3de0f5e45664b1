/*
 * Declares the main menu with the current stencil image and the score text. The play, stencil,
 * hero and settings presses each pair with a show method, and the menu also handles leaderboards
 * and controls the menu music.
 */
using SollaVik.Audio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public interface IMenuMainMenu : IMenuScreen {

	IUnityImage CurrentStencilImage{get;}
	IUnityText ScoreAmtText { get; }
	void OnPlayButtonPressed();
	void ShowLevelSelector();
	void OnStencilPressed();
	void ShowStencilSelector();
	void OnHeroChangePressed();
	void ShowHeroSelector();
	void OnSettingsPressed();
	void BackFromSettings();
	void OnLeaderboardsPressed();
	void UpdateCurrentStencilImage();
	void VerifyPlayingMenusMusic();
	void StopMenusMusic();

}
