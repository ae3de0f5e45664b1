using System;
using System.IO;
using GoogleMobileAds.Api;
using Player;
using Xunit;

namespace Game.Tests
{
	public class AdsTests
	{
		const string QuitFromPause = "press Quit|wait 0.5|press Yes|wait 2|screen";
		const string Shown = "[ads] interstitial shown";

		/// <summary>Runs the commands and returns the screen, what was printed and what was logged.</summary>
		static (string screen, string printed, string errors) Capture(Session session, string commands)
		{
			var console = (Console.Out, Console.Error);
			var printed = new StringWriter();
			var errors = new StringWriter();
			Console.SetOut(printed);
			Console.SetError(errors);
			try { return (session.Run(commands.Split('|')), printed.ToString(), errors.ToString()); }
			finally
			{
				Console.SetOut(console.Item1);
				Console.SetError(console.Item2);
			}
		}

		[Fact]
		public void ALoadedBannerTakesItsRoomOnMenusAndLevelAndTheBonusCounts()
		{
			var session = Play.StartLevel(4);
			LevelManager.Instance.AddScore(100);
			LevelManager.Instance.AddBonus(40);
			var (screen, _, errors) = Capture(session, "press Pause|screen");

			Assert.True(AdsManager.Instance.ShowingAds);
			Assert.Contains("banner zone HUD: top -125", screen);
			Assert.Matches(@"camera room: \(0, 0\.58\) \S+x11\.16", screen);
			Assert.Equal(140u, LevelManager.Instance.RealScore);
			Assert.Equal("", errors);
		}

		[Fact]
		public void QuittingTwiceWithinTheSpacingShowsOneInterstitial()
		{
			var session = Play.StartLevel(4);
			var first = Capture(session, "press Pause|wait 180|" + QuitFromPause);
			var second = Capture(session, "press Play|wait 1|press Level4|wait 2|tap 0.8 0.5|wait 1|press Pause|wait 1|" + QuitFromPause);

			Assert.Contains(Shown, first.printed);
			Assert.DoesNotContain(Shown, second.printed);
			Assert.Contains("menus: Main Menu", first.screen);
			Assert.Contains("banner zone Main Menu: top -125", first.screen);
			Assert.Contains("menus: Main Menu", second.screen);
			Assert.Equal("", first.errors + second.errors);
		}

		[Fact]
		public void WithoutAdsQuittingGoesOnAndTheBonusIsNotCounted()
		{
			AdNetworkStandIn.FailToLoad = true;
			try
			{
				var session = Play.StartLevel(4);
				LevelManager.Instance.AddScore(100);
				LevelManager.Instance.AddBonus(40);
				Assert.False(AdsManager.Instance.ShowingAds);
				Assert.Equal(100u, LevelManager.Instance.RealScore);

				var quit = Capture(session, "press Pause|wait 180|" + QuitFromPause);
				Assert.DoesNotContain(Shown, quit.printed);
				Assert.Contains("scene: Empty", quit.screen);
				Assert.Contains("menus: Main Menu", quit.screen);
				Assert.Equal("", quit.errors);
			}
			finally
			{
				AdNetworkStandIn.FailToLoad = false;
			}
		}
	}
}
