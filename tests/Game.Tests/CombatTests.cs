using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CombatTests
	{
		static Hero Sollavik => (Hero)Hero.Instance;

		static string State(int layer = 0) => Sollavik.GetComponent<Animator>().CurrentState(layer);

		/// <summary>
		/// Waits, while the hero stands idle and no enemy swings, for an enemy resting within reach
		/// after its attack, then turns the hero to it with a nudge of the left thumb.
		/// </summary>
		static Enemy Near(Session session)
		{
			for (var i = 0; i < 100; i++)
			{
				var hero = Sollavik;
				var enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
				var enemy = enemies.FirstOrDefault(e => e.EnemyState.MyState == EnemyState.State.Waiting
					&& Mathf.Abs(e.Position.x - hero.Position.x) < 1.2f && Mathf.Abs(e.Position.y - hero.Position.y) < 0.6f);
				if (enemy != null && hero.HeroState.MyState == global::HeroState.State.Waiting && enemies.All(e => e.EnemyState.MyState != EnemyState.State.Attacking))
				{
					var side = Math.Sign(enemy.Position.x - hero.Position.x);
					if (side != 0 && side != hero.FacingSide)
						session.Run(FormattableString.Invariant($"drag 0.25 0.5 {0.25f + side * 0.05f} 0.5 0.03"));
					return enemy;
				}
				session.Run("wait 0.1");
			}
			throw new Exception("no enemy came near the hero");
		}

		[Fact]
		public void DraggingOnTheLeftMovesTheHeroInsideTheLevelArea()
		{
			var session = Play.StartLevel(4);

			var moving = session.Run("drag 0.2 0.5 0.1 0.5 0.5", "screen");
			var stopped = session.Run("wait 0.1", "screen");
			session.Run("drag 0.2 0.5 0.1 0.5 7");

			Assert.Contains("hero Sollavik at (-1.4, -2.5) hp 100/100 Moving", moving);
			Assert.Contains("hp 100/100 Waiting", stopped);
			Assert.Equal(-15f, Sollavik.Position.x, 2);
		}

		[Fact]
		public void DoubleTappingOnTheLeftDodgesInvulnerablyUntilTheDodgeEnds()
		{
			var session = Play.StartLevel(4);

			session.Run("doubletap 0.1 0.5");
			var dodging = (Sollavik.HeroState.MyState, Sollavik.Invulnerable);
			session.Run("wait 1");

			Assert.Equal((global::HeroState.State.Dodging, true), dodging);
			Assert.Equal(global::HeroState.State.Waiting, Sollavik.HeroState.MyState);
			Assert.False(Sollavik.Invulnerable);
			Assert.True(Sollavik.Position.x < -0.5f);
		}

		/// <summary>A hero beaten once the dodge's invulnerability is over, before the dodge ends, stays down.</summary>
		[Fact]
		public void AHeroBeatenRightAfterADodgeStaysDownUntilTheGameOver()
		{
			var session = Play.StartLevel(4);
			string over = null;
			var errors = Play.Capture(() =>
			{
				session.Run("doubletap 0.1 0.5", "wait 0.4");
				Sollavik.CurrentHP = 0f;
				Sollavik.BeDefeated(Vector2.zero, 10f);
				over = session.Run("wait 2", "screen");
			}).errors;

			Assert.Contains("menus: Game Over Menu", over);
			Assert.Contains("hp 0/100 Dying", over);
			Assert.Equal("", errors);
		}

		/// <summary>
		/// A tap while an attack swings waits for its hit frame to open the next link; once the chain
		/// has broken, the next tap starts it over.
		/// </summary>
		[Fact]
		public void TapsChainTheComboOnlyAfterEachHitFrameAndRestartItOnceTheChainBreaks()
		{
			var session = Play.StartLevel(4);
			var combo = InputManager.Instance.ComboManager;

			session.Run("tap 0.8 0.5", "tap 0.8 0.5");
			var buffered = (State(), combo.CurrentChain);
			session.Run("wait 0.2");
			var chained = (State(), combo.CurrentChain);
			session.Run("wait 1", "tap 0.8 0.5");

			Assert.Equal(("Punch", 1), buffered);
			Assert.Equal(("Kick", 2), chained);
			Assert.Equal(("Punch", 1), (State(), combo.CurrentChain));
		}

		[Fact]
		public void HitsHurtStaggerAndDefeatAnEnemyRaisingTheComboUltraAndScore()
		{
			var session = Play.StartLevel(4);
			var enemy = Near(session);
			var errors = Play.Capture(() =>
			{
				session.Run("tap 0.8 0.5", "wait 0.2");
				Assert.Equal(2f, enemy.CurrentHP);
				Assert.Equal(EnemyState.State.Staggering, enemy.EnemyState.MyState);
				Assert.True(HUD.Instance.ComboLevel >= 1);
				Assert.True(Sollavik.UltraPercent > 0f);
				for (var i = 0; i < 20 && !enemy.IsDefeated; i++)
				{
					Near(session);
					session.Run("tap 0.8 0.5", "wait 0.3");
				}
				session.Run("wait 4");
			}).errors;

			Assert.True(enemy.IsDefeated);
			Assert.DoesNotContain(enemy, LevelManager.Instance.SpawnedEnemiesInfo.SpawnedEnemies);
			Assert.True(LevelManager.Instance.SpawnedEnemiesInfo.DefeatedEnemies >= 1);
			Assert.True(LevelManager.Instance.LevelRawScore >= 3 * Enemy.ENEMY_DEFEAT_SCORE_MULTIPLIER);
			Assert.Equal(0, HUD.Instance.ComboLevel);
			Assert.Equal("", errors);
		}

		[Fact]
		public void AHitOnAFadingComboPopupKeepsItShown()
		{
			var session = Play.StartLevel(4);
			HUD.Instance.IncreaseCombos(Vector3.zero);
			var popup = UnityEngine.Object.FindObjectsOfType<HudCombos>().Single();

			var errors = Play.Capture(() =>
			{
				// Shown for 2 s, then fading; a hit half a second into the fade.
				session.Run("wait 2.5");
				popup.Increase(Vector3.zero);
				session.Run("wait 1.5");
			}).errors;

			Assert.True(popup.gameObject.activeSelf);
			Assert.Equal(1f, popup.CanvGroup.alpha);
			Assert.Equal("", errors);
		}

		[Fact]
		public void HoldingOnTheRightThrowsTheSkateboardAtTheEnemiesAhead()
		{
			var session = Play.StartLevel(4);
			var enemy = Near(session);

			session.Run("hold 0.8 0.5 0.4");
			var charging = Sollavik.HeroState.MyState;
			session.Run("wait 0.4");
			var board = UnityEngine.Object.FindObjectsOfType<ProjectileAttack>().Single();
			var hit = enemy.CurrentHP;
			// Boards thrown while earlier ones still fly make the pool grow during play.
			var errors = Play.Capture(() => session.Run("hold 0.8 0.5 0.6", "hold 0.8 0.5 0.6", "hold 0.8 0.5 0.6", "wait 3")).errors;

			Assert.Equal(global::HeroState.State.AttackingCharged, charging);
			Assert.Equal(enemy.hp - 2f, hit);
			Assert.Equal(global::HeroState.State.Waiting, Sollavik.HeroState.MyState);
			Assert.False(board.gameObject.activeSelf);
			Assert.Equal("", errors);
		}

		/// <summary>
		/// The ultra pauses the enemies by switching their animators off; one beaten just before
		/// goes on with its death where it was once they are switched back on.
		/// </summary>
		[Fact]
		public void AnEnemyBeatenDuringTheUltraDiesAndDespawnsAfterIt()
		{
			var session = Play.StartLevel(4);
			var enemy = Near(session);
			while (enemy.CurrentHP > 1f)
			{
				session.Run("tap 0.8 0.5", "wait 0.3");
				Near(session);
			}
			Sollavik.FillUltra(1f);

			// The last hit lands, then the ultra pauses the enemy in its death.
			var errors = Play.Capture(() => session.Run("tap 0.8 0.5", "wait 0.25", "press Ultra Button Bg", "wait 4")).errors;

			// Back in its pool (where a later spawn may already have reserved it), not yet reused.
			Assert.True(enemy.CurrentHP <= 0f);
			Assert.False(enemy.gameObject.activeSelf);
			Assert.True(LevelManager.Instance.SpawnedEnemiesInfo.DefeatedEnemies >= 1);
			Assert.Equal("", errors);
		}

		/// <summary>A mark passed while the bar still flashes for the last one restarts the flash, which leaves the bar shown.</summary>
		[Fact]
		public void TheUltraBarStaysShownWhenItPassesTwoMarksInQuickSuccession()
		{
			var session = Play.StartLevel(4);
			string screen = null;
			var errors = Play.Capture(() =>
			{
				Sollavik.FillUltra(0.3f);
				session.Run("wait 0.1");
				Sollavik.FillUltra(0.3f);
				screen = session.Run("wait 3", "screen");
			}).errors;

			Assert.Contains("image HUD/Bars Bg/Ultra: Ultra Bar fill 0.6", screen);
			Assert.Equal("", errors);
		}

		[Fact]
		public void AWeaponOnTheFloorIsGrabbedOnTouchAndWearsDownOnHits()
		{
			var session = Play.StartLevel(4);
			var enemy = Near(session);
			var weapon = new ObjectSpawner(Combat.Weapon()).Spawn().GetComponent<Weapon>();
			weapon.Projectile.Launch(new Vector2(0f, 2f), Sollavik.Position, Sollavik.Position.y - 0.2f);

			session.Run("wait 1");
			var grabbed = (Sollavik.CurrentWeapon, weapon.transform.parent);
			Near(session);
			session.Run("tap 0.8 0.5", "wait 0.25");

			Assert.Equal((weapon, Sollavik.weaponParent), grabbed);
			Assert.Equal("Bat Swing", State(1));
			Assert.True(enemy.CurrentHP < enemy.hp);
			Assert.True(weapon.CurrentDurability < weapon.Durability);
		}

		[Fact]
		public void AFullUltraBarLetsTheUltraButtonFireTheBeamThenPlayGoesOn()
		{
			var session = Play.StartLevel(4);
			session.Run("wait 2");
			Sollavik.FillUltra(1f);

			var full = session.Run("screen");
			session.Run("press Ultra Button Bg", "wait 0.2");
			var enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
			var paused = enemies.Length > 0 && enemies.All(e => e.Paused && e.Rdrs[0].color == Color.gray);
			var invulnerable = Sollavik.Invulnerable;
			var ultra = session.Run("wait 1", "screen");
			var beam = UnityEngine.Object.FindObjectsOfType<AttackTrigger>().Single(t => t.name.StartsWith("Ultra Beam"));
			var after = session.Run("wait 3", "screen");

			Assert.Contains("button HUD/Bars Bg/Ultra Button/Ultra Button Bg\n", full);
			Assert.True(paused && invulnerable);
			Assert.Contains("menus: HUD, HUD Ultra", ultra);
			Assert.Contains("PerformingUltra", ultra);
			Assert.Contains("Ultra Button Bg (not interactable)", ultra);
			Assert.Contains("menus: HUD\n", after);
			Assert.DoesNotContain("PerformingUltra", after);
			Assert.False(beam.gameObject.activeSelf);
		}
	}
}
