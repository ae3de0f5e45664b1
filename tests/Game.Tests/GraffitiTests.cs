using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using Xunit;

namespace Game.Tests
{
	public class GraffitiTests
	{
		static readonly Regex Line = new Regex(@"graffiti Graffiti\(Clone\) at \(([-\d.]+), [-\d.]+\) (\S+) (\d)");

		/// <summary>
		/// Waits (up to 90 s) for a graffiti in the given phase, with the enemies frozen as an ultra
		/// does so no hit interrupts the hero. Returns its screen line: x, kind, phase.
		/// </summary>
		static Match WaitFor(Session session, int phase)
		{
			Match graffiti = Match.Empty;
			for (int i = 0; i < 90 && !(graffiti.Success && graffiti.Groups[3].Value == phase.ToString()); i++)
			{
				foreach (var enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
					enemy.Pause();
				graffiti = Line.Match(session.Run("wait 1", "screen"));
			}
			Assert.True(graffiti.Success, "no graffiti in phase " + phase);
			return graffiti;
		}

		/// <summary>
		/// Walks the hero up to the wall and under the graffiti. Returns the graffiti's kind.
		/// </summary>
		static string WalkTo(Session session, int phase)
		{
			var graffiti = WaitFor(session, phase);
			float dx = float.Parse(graffiti.Groups[1].Value, CultureInfo.InvariantCulture) - Hero.Instance.Rbody.position.x;
			var across = string.Format(CultureInfo.InvariantCulture, "drag 0.25 0.5 {0} 0.5 {1}", dx > 0 ? 0.35 : 0.15, Math.Abs(dx) / 3f);
			session.Run("drag 0.25 0.5 0.25 0.6 1.5", across);
			return graffiti.Groups[2].Value;
		}

		/// <summary>Walks to the graffiti, presses Spray and waits 2 s. Returns its kind and the screen.</summary>
		static (string kind, string screen) Spray(Session session, int phase)
		{
			var kind = WalkTo(session, phase);
			return (kind, session.Run("press Spray", "wait 2", "screen"));
		}

		static int Bonus(string screen)
		{
			return int.Parse(Regex.Match(screen, @"bonus (\d+)\)").Groups[1].Value);
		}

		[Fact]
		public void SprayingAGraffitiPutsTheStencilThereAndAddsItsPhaseBonus()
		{
			(string kind, string screen) sprayed = default;
			var errors = Play.Capture(() => sprayed = Spray(Play.StartLevel(4), 1)).errors;

			Assert.Matches(@"graffiti Graffiti\(Clone\) at .* Stencil Skull", sprayed.screen);
			Assert.Equal(sprayed.kind == "Tag" ? 100 : 150, Bonus(sprayed.screen));
			Assert.Contains("Waiting", Regex.Match(sprayed.screen, "hero .*").Value);
			Assert.Equal("", errors);
		}

		[Fact]
		public void TheStencilSprayedIsTheSelectedOneWhenALockedStencilComesBeforeIt()
		{
			var dir = Play.NewDataDir();
			Play.Start(dataDir: dir).Run("press Stencil", "wait 1", "press Next", "press Back", "wait 1");
			(string kind, string screen) sprayed = default;
			var errors = Play.Capture(() => sprayed = Spray(Play.StartLevel(4, dir), 1)).errors;

			Assert.Matches(@"graffiti Graffiti\(Clone\) at .* Stencil Star", sprayed.screen);
			Assert.Equal("", errors);
		}

		[Fact]
		public void ASprayRefusedWhileTheHeroIsBusyCanBeTriedAgainFromTheFloorInFront()
		{
			var session = Play.StartLevel(4);
			var busy = default(HeroState.State);
			var arrow = default(UnityEngine.Vector3);
			string refused = null, sprayed = null;
			var errors = Play.Capture(() =>
			{
				WalkTo(session, 1);
				// The arrow, hidden as the hero came, is back where it rests to swing from there again.
				arrow = LevelManager.Instance.GraffitiSpawner.spawnedGraffiti.Single(g => g.pushAnimation.activeSelf).arrowAnimation.transform.localPosition;
				// Back down the floor, then a charged attack leaves no hand free to paint.
				session.Run("drag 0.25 0.5 0.25 0.4 1", "hold 0.8 0.5 0.4", "press Spray");
				busy = Hero.Instance.HeroState.MyState;
				refused = session.Run("wait 1", "screen");
				sprayed = session.Run("press Spray", "wait 2", "screen");
			}).errors;

			Assert.Equal(HeroState.State.AttackingCharged, busy);
			Assert.Equal((0f, 1.2f), ((float)Math.Round(arrow.x, 3), (float)Math.Round(arrow.y, 3)));
			Assert.Matches(@"Graffiti\(Clone\)/Push/Spray\n", refused);
			Assert.Matches(@"graffiti Graffiti\(Clone\) at .* Stencil Skull", sprayed);
			Assert.Equal("", errors);
		}

		[Fact]
		public void AnAgedGraffitiGivesTheBonusOfThePhaseItHasReached()
		{
			var sprayed = Spray(Play.StartLevel(4), 2);

			Assert.Matches(@"graffiti Graffiti\(Clone\) at .* Stencil Skull", sprayed.screen);
			Assert.Equal(sprayed.kind == "Tag" ? 200 : 300, Bonus(sprayed.screen));
		}

		[Fact]
		public void AGraffitiReusedInTheNextLevelKeepsItsAreaWidth()
		{
			var session = Play.StartLevel(4);
			WaitFor(session, 1);
			session.Run("press Pause", "wait 1", "press Quit", "wait 1", "press Yes", "wait 2",
				"press Play", "wait 1", "press Level4", "wait 2", "tap 0.8 0.5", "wait 1");
			WaitFor(session, 1);

			Assert.All(LevelManager.Instance.GraffitiSpawner.spawnedGraffiti, g => Assert.Equal(3f, g.interactableArea.size.x));
		}
	}
}
