/*
 * Declares the ultra overlay screen with its background, hero banner and animator.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IHudUltra : IMenuScreen {

	IUnityImage BgImage{get;}
	IUnityImage HeroBannerImage{get;}
	IUnityAnimator Anim{get;}
	void ShowBg();

}
