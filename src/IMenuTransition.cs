/*
 * Declares an animated transition. StartTransition and EndTransition take optional callbacks, null
 * by default, for the screen-covered and screen-shown moments, and OnTransition reports whether a
 * transition is under way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngineWrapper;

public interface IMenuTransition : IMenuScreen {

	IUnityAnimator Anim{get;}
	UnityAction OnScreenCovered {get;}
	UnityAction OnScreenShown {get;}
	bool OnTransition {get;}
	void StartTransition(UnityAction OnScreenCoveredCallback = null);
	void ScreenCovered();
	void EndTransition(UnityAction OnScreenShownCallback = null);
	void ScreenShown();
	void CleanOldScene();

}
