/*
 * Checks the level flow: the first visit plays the intro movie and then the loading screen, a
 * touch starts the level with a fresh HUD, and a seen level skips the movie. It also checks
 * level-select locking around the cleared level and the release cap, an additive scene load, and
 * the HUD score counter being reset mid-count. Most tests read the printed screen dump, and
 * Play.Capture returns both the printed output and the logged errors.
 */
using System.Text.RegularExpressions;
using Sakura;
using Sakura.Core;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class LevelTests
	{
		[Fact]
		public void APlayableLevelPlaysItsMovieShowsTheLoadingScreenAndStartsOnTouch()
		{
			var session = Play.Start();
			string loading = null, level = null;
			// Capture returns printed output and errors as a pair, and the movie line is only
			// visible in the printed part.
			var (printed, errors) = Play.Capture(() =>
			{
				loading = session.Run("press Play", "wait 1", "press Level1", "wait 3", "screen");
				level = session.Run("tap 0.8 0.5", "wait 1", "screen");
			});

			Assert.Contains("[movie] Intro.mp4", printed);
			// Playing level 1 for the first time records it as the highest seen level.
			Assert.Equal(1, LevelLoaderManager.Instance.maxSeenLevel.LocalValue);
			Assert.Contains("scene: Preload", loading);
			Assert.Contains("image Level Select/Loading Screen: Tutorial1 Loading Screen", loading);
			Assert.Contains("text Level Select/Loading Screen/Press Anywhere: Touch anywhere to continue", loading);
			var tip = Regex.Match(loading, "Loading Screen/Tip: (.*)").Groups[1].Value;
			// The tip is chosen from a set, so the test accepts either of the two shown here.
			Assert.Contains(tip, new[] { "Drag on the left half of the screen to move.", "Tap on the right half to chain a combo." });

			Assert.Contains("scene: Tutorial1", level);
			Assert.Contains("menus: HUD", level);
			Assert.Contains("image HUD/Bars Bg/HP: HP Bar", level);
			Assert.Contains("image HUD/Bars Bg/Ultra: Ultra Bar fill 0", level);
			Assert.Contains("text HUD/Score: 0", level);
			// A new level puts the hero at (0, -2.5) with full HP, in the Waiting state.
			Assert.Contains("hero Sollavik at (0, -2.5) hp 100/100 Waiting", level);
			Assert.True(InputManager.Instance.InActiveGameplay);
			Assert.True(ServiceLocator.AudioPlayer.IsThisSFXPlaying(LevelInformation.Instance.Music));
			Assert.Equal("", errors);
		}

		[Fact]
		public void AnAdditiveSceneLoadKeepsTheOpenScene()
		{
			var session = Play.Start("InputDebug");
			string screen = null;
			var errors = Play.Capture(() =>
			{
				// In Additive mode the Empty scene is added alongside InputDebug, so InputDebug's
				// buttons must still be listed.
				SakuraSceneManager.LoadScene(Player.Scenes.Empty, LoadSceneMode.Additive);
				screen = session.Run("wait 0.1", "screen");
			}).errors;

			Assert.Contains("scene: InputDebug", screen);
			Assert.Contains("button Input Debug/Dash", screen);
			Assert.Equal("", errors);
		}

		[Fact]
		public void AScoreCountResetMidwayCountsOnlyToTheNewScoreAndEndsOnce()
		{
			var session = Play.StartLevel(4);
			var count = HUD.Instance.ScoreTextAnim;
			int ends = 0;

			string screen = null;
			var errors = Play.Capture(() =>
			{
				// The first count aims at 5000, and the reset comes 0.1 s later, well before that
				// count finishes.
				count.UpdateScore(5000, () => ends++);
				session.Run("wait 0.1");
				count.Reset();
				count.UpdateScore(300, () => ends++);
				screen = session.Run("wait 3", "screen");
			}).errors;

			Assert.Contains("text HUD/Score: 300\n", screen);
			// A single call means the callback of the abandoned 5000 count never ran, and only the
			// 300 count reported its end.
			Assert.Equal(1, ends);
			Assert.Equal("", errors);
		}

		[Fact]
		public void ASeenLevelGoesStraightToTheLoadingScreen()
		{
			var session = Play.Start();
			// Marking level 1 as seen beforehand is what makes the movie be skipped.
			LevelLoaderManager.Instance.maxSeenLevel.LocalValue = 1;
			string loading = null;
			var printed = Play.Capture(() => loading = session.Run("press Play", "wait 1", "press Level1", "wait 3", "screen")).printed;

			Assert.DoesNotContain("[movie]", printed);
			Assert.Contains("image Level Select/Loading Screen: Tutorial1 Loading Screen", loading);
		}

		[Fact]
		public void LevelsAboveTheClearedOneAreLockedAndTheSlotAtTheReleaseCapShowsNextRelease()
		{
			var session = Play.Start();
			// With level 4 cleared, level 5 is the first locked slot.
			LevelLoaderManager.Instance.maxClearedLevel.LocalValue = 4;

			// The trailing newline lets the last line of the dump match patterns ending in "\n".
			var screen = session.Run("press Play", "wait 1", "screen") + "\n";
			var pressLocked = session.Run("press Level5");

			// The newline after Level4 rules out a " (not interactable)" suffix, so slot 4 is
			// playable.
			Assert.Contains("button Level Select/Level Slot 4/Level4\n", screen);
			Assert.Contains("text Level Select/Level Slot 4/Level Number: 4", screen);
			Assert.Contains("button Level Select/Level Slot 5/Level5 (not interactable)", screen);
			Assert.Contains("image Level Select/Level Slot 5/Outline: Locked Level Frame", screen);
			// Slot 6 holds the endless level's button image, as set by the level list.
			Assert.Contains("image Level Select/Level Slot 6/Level6: EndlessAlley Button", screen);
			Assert.Contains("button Level Select/Level Slot 7/Level7 (not interactable)", screen);
			// Slot 7 sits at the release cap and shows the Next Release frame, and no eighth slot
			// or paging buttons appear.
			Assert.Contains("image Level Select/Level Slot 7/Outline: Next Release", screen);
			Assert.DoesNotContain("Level Slot 8", screen);
			Assert.DoesNotContain("Next Levels", screen);
			Assert.DoesNotContain("Previous Levels", screen);
			Assert.StartsWith("error:", pressLocked);

			// In the final release no slot waits for a next one.
			ReleaseManager.Instance.settings.isFinalRelease = true;
			var final = session.Run("press Back", "wait 1", "press Play", "wait 1", "screen");
			Assert.Contains("Level Slot 6/Level6", final);
			Assert.DoesNotContain("Level Slot 7", final);
		}
	}
}
