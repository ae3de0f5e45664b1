/*
 * Checks the input layer: the InputDebug scene's texts for drags, holds, double taps and tap
 * chains, and the lock a skill button puts on the other skill buttons. Outside that scene, a skill
 * pressed directly on InputManager must lock UI actions only for its actionTimer.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class InputDebugTests
	{
		[Fact]
		public void TheDebugTextsShowTheGesturesAndASkillLocksTheSkillButtons()
		{
			var session = Play.Start("InputDebug");

			Assert.Contains("Left Debug: Moving To Target Angle: 44.64", session.Run("drag 0.2 0.5 0.3 0.68 0.5", "screen"));
			Assert.Contains("Left Debug: Not Moving", session.Run("wait 0.1", "screen"));
			Assert.Contains("Right Debug: Charging Attack", session.Run("hold 0.8 0.5 0.5", "screen"));
			Assert.Contains("Left Debug: Double Tapped", session.Run("wait 1", "doubletap 0.2 0.5", "screen"));
			Assert.Contains("Right Debug: On A Chain: 1", session.Run("tap 0.8 0.5", "screen"));

			Assert.Contains("Executing Skill: Dash", session.Run("press Dash", "screen"));
			// Pressed right after Dash, the Shield button is not interactable, so the command
			// fails instead of pressing it.
			Assert.StartsWith("error: no active, interactable button", session.Run("press Shield"));
			// After 2.1 s the lock from Dash has passed and Shield can be pressed.
			Assert.Contains("Executing Skill: Shield", session.Run("wait 2.1", "press Shield", "screen"));
			Assert.Contains("Time Remaining: 1.98", session.Run("wait 1", "screen"));
		}

		[Fact]
		public void ASkillUsedOutsideTheDebugSceneLocksTheSkillsOnlyForItsActionTime()
		{
			var session = Play.Start();
			// A bare settings asset with a 1 s actionTimer stands in for a skill button, with no
			// scene button involved.
			var dash = ScriptableObject.CreateInstance<UIButtonSkillSettingsSO>();
			dash.actionTimer = 1f;

			InputManager.Instance.UIButtonWasPressed(dash);
			var locked = InputManager.Instance.CanUseUIAction;
			// 1.1 s is just past the 1 s action time, so the lock should have cleared.
			var errors = Play.Capture(() => session.Run("wait 1.1")).errors;

			Assert.False(locked);
			Assert.True(InputManager.Instance.CanUseUIAction);
			Assert.Equal("", errors);
		}
	}
}
