/*
 * Declares a pooled glow drawn on a canvas image, which SetItem attaches to an item.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IItemGlow : IPooledObject {

	IUnityTransform Tfm{get;}
	Canvas Canv { get; }
	IUnityImage Image { get; }
	IUnityAnimator Anim{get;}
	IUnityRectTransform ItemImgTfm { get; }
	void SetItem(IItem item);
	
}
