/*
 * Declares the HUD combo counter. It is increased from a position or an enemy, and removed by Hide
 * or by the Vanish coroutine.
 */
using UnityEngine;
using UnityEngineWrapper;
using System.Collections;

public interface IHudCombos {

	IUnityTransform Tfm{get;}
	IUnityText CounterText{get;}
	CanvasGroup CanvGroup{ get; }
	IUnityAnimator Anim{get;}
	void Increase(Vector3 position);
	void Increase(IEnemy enemy);
	void Hide();
	IEnumerator Vanish();

}
