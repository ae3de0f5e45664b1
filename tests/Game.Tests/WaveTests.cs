/*
 * Plays levels 4 and 5 to their end, or builds EnemySpawnSO setups directly, to check spawning and
 * results. It covers the cap on living enemies, progress, waves in turn, a single clear after an
 * ultra, the weighted pick and batches that wait for all others. It also checks results without
 * ads and leaving the results with a pushed hero. Enemies are defeated either by attack taps or by
 * calling BeDefeated on those Alive returns. Spawn rules are checked by building a new
 * SpawnedEnemiesInformation twenty times from one setup and collecting what it spawned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WaveTests
	{
		[Fact]
		public void FightingANormalLevelToItsEndShowsTheResultsAndUnlocksTheNextLevelForGood()
		{
			var dir = Play.NewDataDir();
			var session = Play.StartLevel(4, dir);
			string won = null, results = null, levels = null;
			var errors = Play.Capture(() =>
			{
				// Attacks every 0.3 s for up to 400 rounds and stops once the level is cleared.
				for (int i = 0; i < 400 && !LevelManager.Instance.IsLevelCleared; i++)
					session.Run("tap 0.8 0.5", "wait 0.3");
				won = session.Run("screen");
				results = session.Run("wait 15", "screen");
				levels = session.Run("press Levels", "wait 1", "screen");
			}).errors;

			var manager = LevelManager.Instance;
			Assert.Contains("text HUD/You Win: You win!", won);
			// The HP fill must be written as 0 followed by decimals, so the hero ended damaged but
			// not at zero.
			Assert.Matches(@"image HUD/Bars Bg/HP: HP Bar fill 0\.\d+", won);
			Assert.Equal(10, manager.SpawnedEnemiesInfo.DefeatedEnemies);
			Assert.Contains("scene: Empty", results);
			Assert.Contains("text Level Results Menu/Level Number: 4", results);
			Assert.Contains("text Level Results Menu/Points: 0\n", results);
			Assert.Contains("text Level Results Menu/Total: " + manager.LevelScore.ToString("0,0"), results);
			// The stored best score for the loaded level equals this level's score.
			Assert.Equal((int)manager.LevelScore, LevelLoaderManager.Instance.levelLoaded.bestScoreVariable.SimulatedLocalValue);
			Assert.Contains("menus: Level Select", levels);
			Assert.Contains("button Level Select/Level Slot 5/Level5\n", levels);
			Assert.Equal("", errors);

			// A fresh start on the same folder proves the clear was saved. maxClearedLevel reads
			// 5, and level 4's best score shows on level select.
			var again = Play.Start(dataDir: dir).Run("press Play", "wait 1", "screen");
			Assert.Equal(5, LevelLoaderManager.Instance.maxClearedLevel.LocalValue);
			Assert.Contains("button Level Select/Level Slot 5/Level5\n", again);
			Assert.Contains("text Level Select/Level Slot 4/Best Score/Best Score Amount: " + manager.LevelScore.ToString("0,0"), again);
		}

		[Fact]
		public void ANormalLevelKeepsItsCapOfEnemiesAliveAndClearsOnlyWhenAllItsEnemiesAreDefeated()
		{
			var session = Play.StartLevel(4);
			var info = LevelManager.Instance.SpawnedEnemiesInfo;

			// Each round waits 4 s, and between one and three enemies must be alive with the level
			// not cleared. Progress runs from 0.1 in the first round to 1.0 in the tenth, and then
			// one enemy is defeated.
			for (int kills = 0; kills < 10; kills++)
			{
				session.Run("wait 4");
				Assert.InRange(info.SpawnedEnemies.Count, 1, 3);
				Assert.False(info.IsLevelCleared);
				Assert.Equal((kills + 1) / 10f, info.Progress);
				Alive().First().BeDefeated(Vector2.zero, 10f);
			}
			var screen = session.Run("wait 2", "screen");

			Assert.True(info.IsLevelCleared);
			Assert.Contains("text HUD/You Win: You win!", screen);
		}

		[Fact]
		public void AWavesLevelSendsItsWavesInTurnAndClearsAfterTheFinalWavesLastEnemy()
		{
			var session = Play.StartLevel(5);
			var info = LevelManager.Instance.SpawnedEnemiesInfo;
			var waves = new List<string>();

			// Each round defeats all but one enemy and checks the level is not yet cleared, then
			// defeats the last so the next wave can come.
			for (int i = 0; i < 5 && !info.IsLevelCleared; i++)
			{
				session.Run("wait 4");
				var alive = Alive();
				// Names are sorted, so the order in which a wave spawned does not change the
				// record.
				waves.Add(info.CurrentWaveNumber + ": " + string.Join(" ", alive.Select(e => e.name).OrderBy(n => n)));
				// Progress is compared to three decimals, for example 0.333 in wave 1 and 1 in
				// wave 3.
				Assert.Equal((i + 1) / 3f, info.Progress, 3);
				foreach (var enemy in alive.Skip(1))
					enemy.BeDefeated(Vector2.zero, 10f);
				session.Run("wait 2");
				Assert.False(info.IsLevelCleared);
				alive[0].BeDefeated(Vector2.zero, 10f);
				session.Run("wait 2");
			}
			var screen = session.Run("screen");

			Assert.Equal(new[] { "1: Thug(Clone) Thug(Clone)", "2: Thug(Clone) Thug(Clone) Thug(Clone)", "3: Brute(Clone) Thug(Clone) Thug(Clone)" }, waves);
			Assert.True(info.IsLevelCleared);
			Assert.Contains("text HUD/You Win: You win!", screen);
			// Clearing level 5 raises the saved cleared level to 6.
			Assert.Equal(6, LevelLoaderManager.Instance.maxClearedLevel.LocalValue);
		}

		/// <summary>Kills held back by the ultra are replayed after it, and the level clears once.</summary>
		[Fact]
		public void AnUltraDefeatingTheLastEnemiesClearsTheLevelOnce()
		{
			var session = Play.StartLevel(4);
			var info = LevelManager.Instance.SpawnedEnemiesInfo;
			var cleared = 0;
			// The listener counts every LevelIsCleared event, so a second clear would show as 2.
			LevelManager.Instance.LevelIsCleared.AddListener(() => cleared++);
			var errors = Play.Capture(() =>
			{
				// Budget for three brutes, so the last three enemies are alive together.
				info.AvailableSpawnValue += 3;
				// Defeats one enemy every 4 s until only three remain to be defeated.
				for (session.Run("wait 4"); info.RemainingEnemies > 3; session.Run("wait 4"))
					Alive().First().BeDefeated(Vector2.zero, 10f);
				Assert.Equal(3, Alive().Count);
				((Hero)Hero.Instance).FillUltra(1f);
				session.Run("press Ultra Button Bg", "wait 0.5");
				foreach (var enemy in Alive())
					enemy.BeDefeated(Vector2.zero, 10f);
				session.Run("wait 6");
			}).errors;

			Assert.True(LevelManager.Instance.IsLevelCleared);
			Assert.Equal(1, cleared);
			Assert.Equal("", errors);
		}

		/// <summary>The roll must reach the last slice: with two one-enemy batches either may come.</summary>
		[Fact]
		public void TheWeightedSpawnPickCanRollTheLastBatch()
		{
			Play.StartLevel(4);
			var streets = LevelManager.Instance.SpawnedEnemiesInfo.ToSpawnInfo.EnemiesToSpawn;
			var spawn = ScriptableObject.CreateInstance<EnemySpawnSO>();
			// With a spawn value and an enemy cap of 1, each new information object spawns one
			// enemy from one of the two batches. Twenty tries must bring both.
			spawn.MaxSpawnValue = 1;
			spawn.MaxEnemiesAmount = 1;
			spawn.enemiesToSpawn.Add(OneOf(streets[0].Enemy));
			spawn.enemiesToSpawn.Add(OneOf(streets[1].Enemy));

			var picks = Enumerable.Range(0, 20).Select(_ => new SpawnedEnemiesInformation(spawn).SpawnedEnemies.Single().name).ToList();

			Assert.Contains("Thug(Clone)", picks);
			Assert.Contains("Brute(Clone)", picks);
		}

		/// <summary>
		/// A batch that waits for all others spawns only once they are spent and none is alive, the
		/// first such batch in the list before the next.
		/// </summary>
		[Fact]
		public void BatchesWaitingForAllOthersComeAfterThemAndInListOrder()
		{
			Play.StartLevel(4);
			var streets = LevelManager.Instance.SpawnedEnemiesInfo.ToSpawnInfo.EnemiesToSpawn;
			// Both batches use level 4's first two enemies, the thug and the brute.
			var (thug, brute, last) = (streets[0].Enemy, streets[1].Enemy, EnemySpawnBatch.SpawnMoment.WhenAllOthersDefeated);
			IEnumerable<string> Spawned(params EnemySpawnBatch[] batches)
			{
				var spawn = ScriptableObject.CreateInstance<EnemySpawnSO>();
				// Each setup is spawned twenty times with room for two enemies and a spawn value
				// of 2. Distinct collapses the results into the set of outcomes.
				spawn.MaxSpawnValue = 2;
				spawn.MaxEnemiesAmount = 2;
				spawn.enemiesToSpawn.AddRange(batches);
				return Enumerable.Range(0, 20).Select(_ => string.Join(" ", new SpawnedEnemiesInformation(spawn).SpawnedEnemies.Select(e => e.name))).Distinct();
			}

			// A waiting brute listed before an anytime thug: only the thug spawns, since the brute
			// waits for it to be spent and defeated.
			Assert.Equal(new[] { "Thug(Clone)" }, Spawned(OneOf(brute, last), OneOf(thug)));
			// When both batches wait, only the first one listed, the thug, spawns.
			Assert.Equal(new[] { "Thug(Clone)" }, Spawned(OneOf(thug, last), OneOf(brute, last)));
		}

		[Fact]
		public void WithoutAdsTheResultsLeaveTheBonusOutShowATipAndNextPlaysTheNextLevel()
		{
			// FailToLoad is reset in finally because it is static and the tests run one at a time
			// in one process.
			AdNetworkStandIn.FailToLoad = true;
			try
			{
				var session = Play.StartLevel(4);
				var manager = LevelManager.Instance;
				manager.AddBonus(500);
				// Up to twenty rounds of 4 s, each defeating every living enemy.
				for (int i = 0; i < 20 && !manager.IsLevelCleared; i++)
				{
					session.Run("wait 4");
					foreach (var enemy in Alive())
						enemy.BeDefeated(Vector2.zero, 10f);
				}
				var results = session.Run("wait 20", "screen");
				var (points, bonus) = (manager.LevelRawScore, manager.LevelBonus);
				// Next loads the following level, whose loading screen needs a tap.
				var next = session.Run("press Next", "wait 3", "tap 0.8 0.5", "wait 1", "screen");

				Assert.True(bonus > 500);
				Assert.Contains("text Level Results Menu/Bonus: " + bonus.ToString("0,0"), results);
				// Without an ad the total equals the raw points with the bonus left out. That
				// total is also what is stored as level 4's best score.
				Assert.Contains("text Level Results Menu/Total: " + points.ToString("0,0"), results);
				Assert.Contains("text Level Results Menu/Tip: Ads keep this game free", results);
				Assert.Equal((int)points, LevelLoaderManager.Instance.settings.levelsList[3].bestScoreVariable.SimulatedLocalValue);
				Assert.Contains("scene: Rooftops", next);
			}
			finally
			{
				AdNetworkStandIn.FailToLoad = false;
			}
		}

		/// <summary>A hero still pushed by its last hit when the results come must not fail in the menus.</summary>
		[Fact]
		public void AHeroStillPushedWhenTheLevelEndsGoesBackToLevelSelectQuietly()
		{
			var session = Play.StartLevel(4);
			// The results are shown directly, then the hero is pushed 5 to the right. Leaving for
			// level select must write nothing to standard error.
			LevelManager.Instance.ShowLevelResults();
			session.Run("wait 1");
			Hero.Instance.ApplyImpulse(Vector2.right * 5f, 10f);
			string screen = null;
			var errors = Play.Capture(() => screen = session.Run("press Levels", "wait 1", "screen")).errors;

			Assert.Contains("menus: Level Select", screen);
			Assert.Equal("", errors);
		}

		static List<Enemy> Alive()
		{
			return UnityEngine.Object.FindObjectsOfType<Enemy>().Where(e => !e.IsDefeated).ToList();
		}

		/// <summary>
		/// Builds a one-enemy batch that costs 1, has chance 1 and uses the given moment. Private
		/// fields are set by name through reflection, so a renamed field makes GetField return null
		/// and SetValue throw.
		/// </summary>
		static EnemySpawnBatch OneOf(GameObject enemy, EnemySpawnBatch.SpawnMoment moment = EnemySpawnBatch.SpawnMoment.Anytime)
		{
			var batch = new EnemySpawnBatch { AmountToSpawn = 1 };
			foreach (var (field, value) in new (string, object)[] { ("_enemy", enemy), ("_spawnCost", 1), ("_spawnChance", 1), ("_spawnMoment", moment) })
				typeof(EnemySpawnBatch).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(batch, value);
			return batch;
		}
	}
}
