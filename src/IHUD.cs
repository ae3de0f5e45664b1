/*
 * Declares the in-game HUD screen: score text, HP and ultra bars, an ultra button with its
 * flasher, a combo counter, pause state, a tutorial panel and a win display. The score arrives as
 * an unsigned value through UpdateScore, while UpdateHp and UpdateUltra take no arguments.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IHUD : IMenuScreen {

	IUnityTransform Tfm{get;}
	IUnityText ScoreText{get;}
	IUnityImage ArcadeButton{get;}
	IUnityImage HpBar{get;}
	IUnityImage UltraBar{get;}
	IUnityButton UltraButton{get;}
	IUnityImage UltraButtonBg{get;}
	ISpriteFlasher UltraFlasher{get;}
	IScoreTextAnimator ScoreTextAnim{get;}
	int ComboLevel{ get; set; }
	IHudUltra Ultra{ get; }
	bool GamePaused { get; }
	IHudTutorial Tutorial {get;}
	IUnityGameObject YouWinGO { get; }
	ObjectSpawner MovementHelperCursor{get;}
	ObjectSpawner MovementBackgroundHelperCursor{get;}

	void UpdateScore(uint score);
	void UpdateHp();
	void UpdateUltra();
	void DisplayUltraButton();
	void HideUltraButton();
	void OnUltraButtonFlashEnd();
	void OnUltraButtonFlash();
	void OnUltraButtonPressed();
	/// <summary>
	/// Combos can be increased either from a world position or from an enemy.
	/// </summary>
	void IncreaseCombos(Vector3 position);
	void IncreaseCombos(IEnemy enemy);
	/// <summary>
	/// Lets an IHudCombos instance report to the HUD once it has vanished.
	/// </summary>
	void HudCombosVanished(IHudCombos hudCombos);
	void EndCombo();
	void OnPausePressed();
	void PauseGame();
	void ResumeGame(bool abandoningLevel = false);
	void ShowYouWin();

}
