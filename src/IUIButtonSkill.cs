/*
 * Declares a skill button that links its settings and button, with start and press methods.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IUIButtonSkill {

	IUIButtonSkillSettingsSO Settings { get; set; }
	IUnityButton ThisButton { get; set; }

	void Start();
	void WasPressed();

}
