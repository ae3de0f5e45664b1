/*
 * Declares the HUD tutorial panel: a mid line, a left side and a right side that each have English
 * and Spanish texts, and a dodge object.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IHudTutorial {

	IUnityGameObject MidLine { get; }	
	IUnityGameObject LeftSide { get; }
	IUnityText LeftTextEn { get; }
	IUnityText LeftTextEs { get; }
	IUnityGameObject Dodge { get; }
	IUnityGameObject RightSide { get; }
	IUnityText RightTextEn { get; }
	IUnityText RightTextEs { get; }
	void Cleanup();

}
