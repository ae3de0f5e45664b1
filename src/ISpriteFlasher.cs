/*
 * Declares a flasher that toggles images and sprite renderers for a number of flashes at a fixed
 * interval. The flashing runs as a coroutine on a host MonoBehaviour, with optional end and toggle
 * callbacks. SharedConstructor sets the interval and the flash count.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngineWrapper;

public interface ISpriteFlasher {

	int Flashes{ get; }
	float Interval{ get; }
	WaitForSeconds IntervalWait { get; }
	IUnityImage[] Imgs{ get; }
	IUnitySpriteRenderer[] Rdrs{ get; }

	void SharedConstructor(float interval, int flashes);
	void StartFlashing(MonoBehaviour coroutineHost, Action EndCallback = null, Action ToggleCallback = null);
	IEnumerator FlashCoroutine(Action EndCallback, Action ToggleCallback);
	void ToggleSprites();
	/// <summary>
	/// Forces the function that ends flashing to be executed.
	/// </summary>
	void ForceEndFlashing();

}
