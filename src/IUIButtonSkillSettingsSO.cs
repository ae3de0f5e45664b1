/*
 * Declares a skill button's action name and action timer.
 */
using UnityEngine;

public interface IUIButtonSkillSettingsSO {

	string ActionName{ get; } 
	float ActionTimer{ get; }

}
