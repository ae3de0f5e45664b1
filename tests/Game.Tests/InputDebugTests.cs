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
			Assert.StartsWith("error: no active, interactable button", session.Run("press Shield"));
			Assert.Contains("Executing Skill: Shield", session.Run("wait 2.1", "press Shield", "screen"));
		}
	}
}
