/*
 * Declares the pause menu, whose continue, settings and quit objects ToggleButtons switches
 * together. Quitting goes through no, yes, interstitial, scheduling and main-menu methods.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IMenuPause : IMenuScreen {

	IUnityGameObject ContinueGO{get;}
	IUnityGameObject SettingsGO{ get; }
	IUnityGameObject QuitGO { get;}
	void ToggleButtons(bool on);
	void OnSettingsPressed();
	void OnQuitPressed();
	void QuitNo();
	void QuitYes();
	void QuitTryInterstitial();
	void ScheduleLoadMainMenu();
	void QuitShowMainMenu();

}
