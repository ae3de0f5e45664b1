/*
 * Checks item crates in level 4. A crate hit by the hero breaks into food that heals and fills the
 * ultra bar, a crate unlocked by a mission reward can be spawned, and locked crates block spawning
 * until one is unlocked. The hero is steered by drags built by WalkTo and Drag, which turn a world
 * distance into a drag command on the left half of the screen.
 */
using System;
using System.Globalization;
using System.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
	public class ItemTests
	{
		[Fact]
		public void AHitCrateBreaksIntoFoodThatHealsTheHeroAndFillsTheUltra()
		{
			var session = Play.StartLevel(4);
			string screen = "";
			var errors = Play.Capture(() =>
			{
				var hero = (Hero)Hero.Instance;
				// Invulnerable, the hero keeps the HP set below while waiting for a crate, so the
				// healing can be measured exactly.
				hero.Invulnerable = true;
				// Starting at 50 of 100, the expected 60 means the food eaten healed 10.
				hero.CurrentHP = 50;
				// Weapons locked: the crate can only hold food.
				foreach (var drop in LevelManager.Instance.ItemSpawner.crateList.SelectMany(c => c.toSpawn.dropList))
					drop.toSpawn.unlocked.SimulatedLocalValue = !(drop.toSpawn.item is Weapon);
				// This polls once a second for up to 60 s until a wooden crate shows on screen.
				for (var i = 0; i < 60 && !screen.Contains("item Wooden Crate"); i++)
					screen = session.Run("wait 1", "screen");
				// Single makes the test fail if more than one destructible exists, so the walk
				// targets one known crate.
				var crate = UnityEngine.Object.FindObjectsOfType<Destructible>().Single().transform.position;
				// side is +1 or -1, depending on which side of the crate the hero stands on, so
				// the hero approaches without walking through it.
				var side = Math.Sign(hero.transform.position.x - crate.x);
				// The first walk lines the hero up vertically 1.5 units away. The second moves
				// toward the crate, so the hero ends up facing it at 0.8 units.
				WalkTo(session, crate.x + side * 1.5f, crate.y);
				WalkTo(session, crate.x + side * 0.8f, crate.y);
				// This taps up to 10 times, stopping as soon as no destructible is left.
				for (var i = 0; i < 10 && UnityEngine.Object.FindObjectsOfType<Destructible>().Length > 0; i++)
					session.Run("tap 0.8 0.5", "wait 0.2");
				session.Run("wait 1");
				// Walking onto each piece of food picks it up, so no item should remain on screen.
				foreach (var food in UnityEngine.Object.FindObjectsOfType<Food>())
					WalkTo(session, food.transform.position.x, food.transform.position.y);
				screen = session.Run("wait 0.5", "screen");
			}).errors;

			Assert.Matches(@"hero Sollavik at \(.*\) hp 60/100", screen);
			Assert.Contains("image HUD/Bars Bg/Ultra: Ultra Bar fill 0.1", screen);
			Assert.DoesNotContain("item ", screen);
			Assert.Equal("", errors);
		}

		/// <summary>A cleared mission sets its reward's saved flag (UnlockablesManager.AttemptToUnlockReward).</summary>
		[Fact]
		public void ACrateUnlockedByAMissionRewardIsAmongThoseSpawned()
		{
			Play.StartLevel(4);
			// Setting the saved flag directly does what a cleared mission's reward would do.
			Items.RewardCrate.unlocked.SimulatedLocalValue = true;

			// Each call makes one random pick, so twelve calls give the metal crate many chances
			// to appear among the spawned crates.
			for (var i = 0; i < 12; i++)
				LevelManager.Instance.ItemSpawner.SpawnOne();

			Assert.Contains("Metal Crate(Clone)", UnityEngine.Object.FindObjectsOfType<Destructible>().Select(d => d.name));
		}

		/// <summary>A spawn roll while every crate is locked spawns none and leaves the level's crates for later.</summary>
		[Fact]
		public void ARollWhileNoCrateIsUnlockedSpawnsOneOnceACrateIsUnlocked()
		{
			var session = Play.StartLevel(4);
			var spawner = LevelManager.Instance.ItemSpawner;
			string locked = null, unlocked = null;
			var errors = Play.Capture(() =>
			{
				foreach (var crate in spawner.crateList)
					crate.toSpawn.destructible.unlocked.SimulatedLocalValue = false;
				// A chance of 1 makes every timer attempt try to spawn, so an absent crate is due
				// to the locks, not to chance.
				spawner.randomItemBoxSpawnChanceOnTimer = 1f;
				locked = session.Run("wait 6", "screen");
				spawner.crateList[0].toSpawn.destructible.unlocked.SimulatedLocalValue = true;
				unlocked = session.Run("wait 5", "screen");
			}).errors;

			Assert.DoesNotContain("item Wooden Crate", locked);
			Assert.Contains("item Wooden Crate", unlocked);
			Assert.Equal("", errors);
		}

		/// <summary>Drags on the left half: up or down first, then across (ending faced that way).</summary>
		static void WalkTo(Session session, float x, float y)
		{
			var at = ((Hero)Hero.Instance).transform.position;
			// Moves smaller than 0.05 units are skipped, so no zero-length drag is sent.
			if (Math.Abs(y - at.y) > 0.05f)
				session.Run(Drag(0.25f, y > at.y ? 0.6f : 0.4f, y - at.y));
			if (Math.Abs(x - at.x) > 0.05f)
				session.Run(Drag(x > at.x ? 0.35f : 0.15f, 0.5f, x - at.x));
		}

		static string Drag(float x, float y, float distance)
		{
			// The last value is a third of the world distance, for example 1.5 units gives 0.5.
			return string.Format(CultureInfo.InvariantCulture, "drag 0.25 0.5 {0} {1} {2}", x, y, Math.Abs(distance) / 3f);
		}
	}
}
