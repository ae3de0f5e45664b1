/*
 * Drives level 6, the endless level, through scripted sessions and checks its menu, its mission
 * pages and its kill-based difficulty steps. It also checks that a run's score unlocks the current
 * mission's reward and that this survives a restart. Each test sends text commands to a session
 * and reads back the screen dump it prints. Play.Capture collects errors logged while its action
 * runs, and each test expects that text to be empty. The first test reuses one data directory for
 * two sessions, so the second session sees only what the first one saved there.
 */
using Sakura;
using Xunit;

namespace Game.Tests
{
	public class EndlessTests
	{
		[Fact]
		public void TheEndlessScreenPagesItsMissionsAndARunToDeathUnlocksTheRewardForGood()
		{
			// A fresh data directory means no saved score or unlock, so the high score starts at 0
			// and the first mission is still open.
			var dir = Play.NewDataDir();
			// Level 6 is endless: its button (though seen) shows the endless screen, not the level.
			var session = Play.StartLevel(6, dir);
			// results starts as an empty string, not null, because the loop condition below calls
			// Contains on it before the first Run.
			string endless = null, page2 = null, results = "", again = null;
			int kills = 0, maxEnemies = 0;
			float itemChance = 0;
			var errors = Play.Capture(() =>
			{
				endless = session.Run("screen");
				// This goes to the unlocks screen, turns to the next page of missions and selects
				// its first entry, whose reward is still hidden.
				page2 = session.Run("press Unlocks", "wait 1", "press Next Missions", "press Mission1", "screen");
				session.Run("press Back", "wait 1", "press Play", "wait 2", "tap 0.8 0.5", "wait 1");
				var info = LevelManager.Instance.SpawnedEnemiesInfo;
				// This allows up to 200 taps at 0.3 s each and stops once five enemies are down,
				// so a slow fight fails the assertions rather than hanging.
				for (int i = 0; i < 200 && info.DefeatedEnemies < 5; i++)
					session.Run("tap 0.8 0.5", "wait 0.3");
				(kills, maxEnemies, itemChance) = (info.DefeatedEnemies, info.MaxAllowedEnemies, LevelManager.Instance.ItemSpawner.RandomItemBoxSpawnChanceOnTimer);
				// This polls every 5 s, up to 300 s in all, until the hero has died and the screen
				// reports the Empty scene.
				for (int i = 0; i < 60 && !results.Contains("scene: Empty"); i++)
					results = session.Run("wait 5", "screen");
				// A new session on the same directory shows whether the best score and the unlock
				// were stored, not just held in memory.
				again = Play.Start(dataDir: dir).Run("press Play", "wait 1", "press Level6", "wait 1", "screen");
			}).errors;

			Assert.Contains("menus: Level Select, Endless Menu", endless);
			Assert.Contains("text Endless Menu/Title: Alley", endless);
			Assert.Contains("text Endless Menu/Tagline: They just keep coming.", endless);
			Assert.Contains("text Endless Menu/High Score: 0", endless);
			Assert.Contains("text Endless Menu/Next Unlock Title: Crown Stencil", endless);
			Assert.Contains("image Unlocks Menu/Mission1: Locked Reward", page2);
			Assert.DoesNotContain("Mission2", page2);
			Assert.Contains("text Unlocks Menu/Selected Reward Name: ?????", page2);
			// The fifth kill raises the enemy cap by one and the crate chance by 10 points, once.
			Assert.InRange(kills, 5, 14);
			Assert.Equal(4, maxEnemies);
			Assert.Equal(0.25f, itemChance, 3);
			// levelsList is zero-based, so index 5 is level 6.
			var best = LevelLoaderManager.Instance.settings.levelsList[5].bestScoreVariable.SimulatedLocalValue;
			Assert.True(best >= 1000);
			Assert.Contains("text Level Results Menu/Level Number: Alley", results);
			Assert.Contains("image Level Results Menu/Item Unlocked/Item Unlocked Graphic: Stencil Crown", results);
			// The "#,0" format groups thousands, for example 1234 shows as 1,234 under a
			// comma-grouping culture.
			Assert.Contains("text Endless Menu/High Score: " + best.ToString("#,0"), again);
			Assert.Contains("text Endless Menu/Next Unlock Title: Metal Crate", again);
			// Index 1 is the stencil whose unlocked flag the third test treats as the crown
			// reward.
			Assert.Contains(StencilsManager.Instance.settings.stencils[1], StencilsManager.Instance.AvailableStencils);
			Assert.Equal("", errors);
		}

		/// <summary>A kill option that lengthens the crate timer spaces the crate attempts from then on.</summary>
		[Fact]
		public void AnEndlessOptionLengtheningTheCrateTimerTakesEffect()
		{
			var session = Play.StartLevel(6);
			session.Run("press Play", "wait 2", "tap 0.8 0.5", "wait 3");
			var spawner = LevelManager.Instance.ItemSpawner;
			// The option is added after the level has started, with a one-kill requirement, so a
			// single defeat triggers it.
			spawner.endlessOptions.Add(new EndlessOption { requiredAmountOfKills = 1, increaseRandomSpawnTimer = 60f });
			int before = 0, after = 0;
			var errors = Play.Capture(() =>
			{
				((Hero)Hero.Instance).Invulnerable = true;
				UnityEngine.Object.FindObjectOfType<Enemy>().BeDefeated(UnityEngine.Vector2.zero, 10f);
				session.Run("wait 3");
				// A chance of 1 makes every timer attempt spawn a crate, so the count of
				// destructibles measures the attempts.
				spawner.randomItemBoxSpawnChanceOnTimer = 1f;
				before = UnityEngine.Object.FindObjectsOfType<Destructible>().Length;
				session.Run("wait 20");
				after = UnityEngine.Object.FindObjectsOfType<Destructible>().Length;
			}).errors;

			// The attempt already waiting still comes; the next one is a minute away.
			Assert.InRange(after - before, 0, 1);
			Assert.Equal("", errors);
		}

		[Fact]
		public void TheCurrentMissionsRewardUnlocksAtItsScoreNotBelowAndNotAtAllOnceAllAreCleared()
		{
			Play.StartLevel(6);
			var missions = ServiceLocator.UnlockablesManager;
			var crown = StencilsManager.Instance.settings.stencils[1].unlocked;
			var shown = ((MenuLevelResults)MenuLevelResults.Instance).itemUnlockedGameObject;

			// 999 is one point short of the 1000 that the next call shows to be enough.
			missions.AttemptToUnlockReward(6, 999);
			// The tuple records the crown's saved flag, whether the results show an unlocked item,
			// and the current mission's reward.
			var below = (crown.SimulatedLocalValue, shown.activeSelf, missions.CurrentMission.rewardName);
			missions.AttemptToUnlockReward(6, 1000);
			var at = (crown.SimulatedLocalValue, shown.activeSelf, missions.CurrentMission.rewardName);
			// With every mission cleared a run unlocks nothing, and the results must not say it did.
			missions.CurrentMission = null;
			missions.AttemptToUnlockReward(6, 99999);

			Assert.Equal((false, false, "Crown Stencil"), below);
			Assert.Equal((true, true, "Metal Crate"), at);
			// The earlier call at 1000 had shown the item, so this checks that the null-mission
			// call hides it again.
			Assert.False(shown.activeSelf);
		}
	}
}
