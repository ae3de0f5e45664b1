/*
 * Declares the base menu screen: rect transform, game object, canvas, canvas group, and show and
 * hide state. Back and normal buttons have events that match IMenuScreenAudios. A zone adapts to
 * the banner ad height, either right away or scheduled.
 */
using System;
using UnityEngine;
using UnityEngineWrapper;

public interface IMenuScreen {

	IUnityRectTransform RectTfm {get;}
	IUnityGameObject GO {get;}
	Canvas Canv {get;}
	IUnityCanvasGroup CanvGroup {get;}
	IUnityRectTransform BannerAdaptingZone { get; }
	void ScheduleAdaptToBannerHeight(float pixelHeight);
	void AdaptToBannerHeight(float pixelSize);
	bool IsShown();
	void Show();
	void Hide();
	void OnBackPressed();
	void OnNormalButtonPressed();
	void AndroidBackButtonAction();
	event Action OnNoneBackButtonPressed;
	event Action OnBackButtonPressed;
}

public interface IMenuScreenAudios {

	void OnBackButtonPressed();
	void OnNoneBackButtonPressed();

}
