/*
 * Plays the tutorials of levels 1 to 3 by their gestures. It checks the panels, that enemies start
 * only once the last gesture is done, and the saved tutorial record. It also checks that a
 * tutorial cleared in an earlier run on the same data folder is skipped.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests
	{
		/// <summary>
		/// The panel shows after the tutorial's 2 s delay; the gestures before the last one leave
		/// lastPanel up; the last one clears the tutorial, saves the record and lets the enemies in.
		/// </summary>
		[Theory]
		[InlineData(1, "Drag on the left side to move", "Tap on the right side to attack",
			"drag 0.2 0.5 0.3 0.5 2", "tap 0.8 0.5", "wait 1", "tap 0.8 0.5", "wait 1", "tap 0.8 0.5")]
		[InlineData(2, "Double tap on the left side to dodge", "Double tap on the left side to dodge",
			"doubletap 0.2 0.5", "wait 1", "doubletap 0.2 0.5")]
		[InlineData(3, "Hold on the right side to throw your skateboard", "Hold on the right side to throw your skateboard",
			"hold 0.8 0.5 1.5", "wait 2", "hold 0.8 0.5 1.5")]
		public void ATutorialShowsItsPanelCountsItsGestureThenStartsTheEnemies(int level, string firstPanel, string lastPanel, params string[] gestures)
		{
			string first = null, beforeLast = null, after = null;
			// The capture also covers loading the level, so errors while it loads count too.
			var errors = Play.Capture(() =>
			{
				var session = Play.StartLevel(level);
				first = session.Run("wait 1.5", "screen");
				// Runs each gesture but the last and then reads the screen. The last panel must be
				// up and no enemy spawned yet.
				beforeLast = session.Run(gestures.SkipLast(1).Append("screen").ToArray());
				after = session.Run(gestures.Last(), "wait 3", "screen");
			}).errors;

			Assert.Contains(" En: " + firstPanel, first);
			Assert.Contains(" En: " + lastPanel, beforeLast);
			Assert.DoesNotContain("enemy ", beforeLast);
			Assert.DoesNotContain("HUD/Tutorial", after);
			Assert.Contains("enemy Thug", after);
			// The saved tutorial record equals the level whose tutorial was just finished.
			Assert.Equal(level, LevelManager.Instance.maxCompletedTutorialLevelNumber.LocalValue);
			Assert.Equal("", errors);
		}

		[Fact]
		public void ATutorialClearedInAnEarlierRunIsSkippedAndItsEnemiesStart()
		{
			var dir = Play.NewDataDir();
			// The two double taps clear level 2's tutorial in the first run.
			Play.StartLevel(2, dir).Run("wait 1.5", "doubletap 0.2 0.5", "wait 1", "doubletap 0.2 0.5");

			var replay = Play.StartLevel(2, dir);
			var skipped = replay.Run("wait 1.5", "screen");
			var later = replay.Run("wait 2.5", "screen");

			// In the replay no tutorial object exists, and enemies appear within four seconds of
			// the start.
			Assert.DoesNotContain("HUD/Tutorial", skipped);
			Assert.Null(Tutorial.Instance);
			Assert.Contains("enemy Thug", later);
		}
	}
}
