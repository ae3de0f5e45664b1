/*
 * Declares the input hub: managers for left-screen drag, left-screen double tap, right-screen tap
 * and right-screen tap-hold. It also exposes the Android back action and UI skill button presses.
 */
using UnityEngine;
using System;
using Com.LuisPedroFonseca.ProCamera2D;

public interface IInputManager {

	IDragOnLeftScreen MovementManager{get;}
	IDoubleTapOnLeftScreen DodgeManager{get;}
	ITapOnRightScreen ComboManager{get;}
	ITapHoldOnRightScreen ChargedAttackManager{get;}
	bool InActiveGameplay{get;}
	Action OnAndroidBackPressed { get; }

	bool CanUseUIAction{ get; }
	void UIButtonWasPressed(IUIButtonSkillSettingsSO information);

}
