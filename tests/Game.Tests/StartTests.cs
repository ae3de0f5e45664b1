/*
 * Starts the game on an empty data folder and checks the first screen: the Preload scene, the main
 * menu, a zero score, the Skull stencil and five buttons.
 */
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheGameStartsToTheMainMenu()
		{
			var screen = Play.Start().Run("screen");

			Assert.Contains("scene: Preload", screen);
			Assert.Contains("menus: Main Menu", screen);
			Assert.Contains("text Main Menu/Score: 0", screen);
			Assert.Contains("image Main Menu/Current Stencil: Stencil Skull", screen);
			foreach (var button in new[] { "Play", "Stencil", "Hero", "Settings", "Leaderboards" })
				Assert.Contains("button Main Menu/" + button + "\n", screen + "\n");
		}
	}
}
