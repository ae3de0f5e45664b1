/*
 * Declares the level-results screen: total, points and bonus texts, each with its own score
 * animator, plus a frame, the level number, and completion and unlock graphics. The levels and
 * next buttons each have press, interstitial-attempt and navigation methods.
 * PrepareEndlessLevelEnd and PrepareNormalLevelEnd set up the two kinds of level ending.
 */
using UnityEngine;
using UnityEngineWrapper;
using UnityEngine.UI;

public interface IMenuLevelResults : IMenuScreen {

	IUnityText TotalAmtText{ get; }
	IUnityText PointsAmtText{ get; }
	IUnityText BonusAmtText{ get; }
	IUnityAnimator Anim{ get; }
	IUnityImage FrameImg{ get; } 
	IUnityText LevelNumberText{ get; }
	IScoreTextAnimator TotalTextAnim{ get; }
	IScoreTextAnimator PointsTextAnim{ get; }
	IScoreTextAnimator BonusTextAnim{ get; }
	void PrepareShowResults();
	void AnimateResults();
	void AddPoints();
	void AddBonusDelayed();
	void AddBonus();
	void OnLevelsButtonPressed();
	void LevelsButtonTryInterstitial();
	void GoToLevelSelect();
	void OnNextButtonPressed();
	void NextButtonTryInterstitial();
	void GoToNextLevel();
	IUnityImage LevelCompleteGraphic{get;}
	IUnityImage ItemUnlockedGraphic{get;}
	void PrepareEndlessLevelEnd(bool rewardUnlocked, Sprite rewardSprite);
	void PrepareNormalLevelEnd();
	UnityGameObject ItemUnlockedGameObject { get; }

}
