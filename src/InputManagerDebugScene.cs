/*
 * Writes into three UI text fields what the touch gestures and skill buttons are doing, for a
 * debug scene. While a skill's UI timer runs, the third field shows only that skill and its
 * remaining time. Otherwise the left and right readers fill their own fields and the third field
 * shows the latest action.
 */
using SollaVik.Audio;
using Sakura;
using UnityEngine;
using UnityEngine.UI;

using System;

/// <summary>
/// Representa un administrador de lectura de toques con UI activados manualmente, que es modificado para testear estadísticas en pantalla.
/// </summary>
public class InputManagerDebugScene : InputManager
{
	[Header("Debug Test Values")]
	public Text leftDebug;
	public Text rightDebug;
	public Text additionalInformation;

	/// <summary>
	/// Reset to "Standby" each frame and overwritten by whichever side reports an action later, so
	/// right-side text replaces left-side text.
	/// </summary>
	private string _currentAction;
	private string _currentSkill;

	// The base Init turns the gestures off for the menus; this scene reads touches from the start.
	private void Start()
	{
		SetInGameplayActive(true);
	}

	// Unity calls only the most-derived Update, so the texts are refreshed in LateUpdate.
	private void LateUpdate()
	{
		DebugTextFields();
	}

	public override void UIButtonWasPressed(IUIButtonSkillSettingsSO information)
	{
		base.UIButtonWasPressed(information);

		// Stored after the base handling so DebugTextFields can name the skill while uiActionTimer
		// is above zero.
		_currentSkill = information.ActionName;
	}

	public void LeftSideActions()
	{
		string text = string.Empty;
		// A completed double tap takes precedence over movement. Movement shows only when
		// direction mode is on and magnitude is above zero. The idle text goes to the panel but
		// not to _currentAction.
		if (DodgeManager.TappedSelectedAmountOfTimes)
		{
			text = "Double Tapped\n" + "Position: " + DodgeManager.PositionOfLastDoubleTap
					+ "\nMaximum Fingers Used: " + DodgeManager.HighestFingerCount;
			leftDebug.text = text;
			_currentAction = text;
		}
		else if (MovementManager.UseDirection && MovementManager.DirectionMagnitude > 0)
		{
			text = "Moving To Target Angle: " + Math.Round(MovementManager.DirectionToMoveTo, 2) +
				"\nMagnitude: " + Math.Round(MovementManager.DirectionMagnitude, 2) +
				"\nDelta From Origin: " + "(x: " + Math.Round(MovementManager.DeltaPosition.x, 2) + ", y: " + Math.Round(MovementManager.DeltaPosition.y, 2) + ")";
			leftDebug.text = text;
			_currentAction = text;
		}
		else
		{
			text = "Not Moving";
			leftDebug.text = text;
		}
	}

	public void RightSideActions()
	{
		string text = string.Empty;

		// Checks run from a finished hold to a hold in progress to an active tap chain. Only the
		// first match is shown.
		if (ChargedAttackManager.TapHoldHasFinished)
		{
			text = "Ready for Maximum Hold Attack";
			rightDebug.text = text;
			_currentAction = text;
		}
		else if (ChargedAttackManager.TapHoldHasStarted)
		{
			text = "Charging Attack";
			rightDebug.text = text;
			_currentAction = text;
		}
		else if (ComboManager.OnATappingChain)
		{
			// The chain index is zero-based, so index 0 of a three-element combo reads "1 of 3".
			// The remaining-time line becomes "Animation Over" once the countdown reaches zero.
			text = "On A Chain: " + ComboManager.CurrentChain
				+ "\n\nCurrent Chain Index: " + (ComboManager.ComboIndexOfCurrentChain + 1) + " of " + ComboManager.ComboSettings.comboChainValues.Count
				+ "\nForce Behind Current Attack: " + ComboManager.CurrentComboValues.force
				+ "\nDamage Amount: " + ComboManager.CurrentComboValues.damageAmount

				+ "\n\nAnimation Time: " + ComboManager.CurrentComboValues.ActionTime + "s"
				+ ((ComboManager.CurrentActionCountdownTimer > 0) ?
					"\nRemaining Animation Time: " + Math.Round(ComboManager.CurrentActionCountdownTimer, 1) + "s" : "\n\"Animation Over\"")

				+ "\n(Until Chain Breaks: " + Math.Round(ComboManager.TimeRemainingUntilChainBreaks, 1) + "s)";
			rightDebug.text = text;
			_currentAction = text;
		}
		else
		{
			text = "No Action Taken";
			rightDebug.text = text;
		}
	}

	private void DebugTextFields()
	{
		_currentAction = "Standby";

		if (uiActionTimer > 0)
		{
			_currentAction = "Executing Skill: " + _currentSkill
				+ "\nTime Remaining: " + Math.Round(uiActionTimer, 2);

			additionalInformation.text = _currentAction;
		}
		else
		{
			// After the skill timer runs out, every UIButtonSkill found is made interactable
			// again. The flag stops the FindObjectsOfType scan from repeating while it stays true.
			if (!activatedButtons)
			{
				activatedButtons = true;
				foreach (UIButtonSkill button in FindObjectsOfType<UIButtonSkill>())
				{
					button.ThisButton.interactable = true;
				}
			}

			LeftSideActions();
			RightSideActions();

			additionalInformation.text = _currentAction;
		}
	}
}
