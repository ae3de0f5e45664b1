/*
 * Starts level 4 and drives it through scripted sessions to check ads: a loaded banner takes
 * screen room and lets the bonus count toward RealScore, a second quit soon after a shown
 * interstitial shows none, and with AdNetworkStandIn.FailToLoad set, quitting still reaches the
 * main menu and the bonus is dropped.
 */
using GoogleMobileAds.Api;
using Xunit;

namespace Game.Tests
{
	public class AdsTests
	{
		const string QuitFromPause = "press Quit|wait 0.5|press Yes|wait 2|screen";
		const string Shown = "[ads] interstitial shown";

		[Fact]
		public void ALoadedBannerTakesItsRoomOnMenusAndLevelAndTheBonusCounts()
		{
			var session = Play.StartLevel(4);
			LevelManager.Instance.AddScore(100);
			LevelManager.Instance.AddBonus(40);
			string screen = null;
			var errors = Play.Capture(() => screen = session.Run("press Pause", "screen")).errors;

			Assert.True(AdsManager.Instance.ShowingAds);
			Assert.Contains("banner zone HUD: top -125", screen);
			Assert.Matches(@"camera room: \(0, 0\.58\) \S+x11\.16", screen);
			// The 100 score plus the 40 bonus, which counts here because ads are showing; without
			// ads the same calls give 100.
			Assert.Equal(140u, LevelManager.Instance.RealScore);
			Assert.Equal("", errors);
		}

		[Fact]
		public void QuittingTwiceWithinTheSpacingShowsOneInterstitial()
		{
			var session = Play.StartLevel(4);
			string firstScreen = null, secondScreen = null;
			var first = Play.Capture(() => firstScreen = session.Run(("press Pause|wait 180|" + QuitFromPause).Split('|')));
			// This run's waits add up to about 7.5 s after the first interstitial (1+2+1+1, then
			// 0.5+2 in QuitFromPause), so its quit falls within the spacing.
			var second = Play.Capture(() => secondScreen = session.Run(("press Play|wait 1|press Level4|wait 2|tap 0.8 0.5|wait 1|press Pause|wait 1|" + QuitFromPause).Split('|')));

			Assert.Contains(Shown, first.printed);
			Assert.DoesNotContain(Shown, second.printed);
			Assert.Contains("menus: Main Menu", firstScreen);
			Assert.Contains("banner zone Main Menu: top -125", firstScreen);
			Assert.Contains("menus: Main Menu", secondScreen);
			Assert.Equal("", first.errors + second.errors);
		}

		[Fact]
		public void WithoutAdsQuittingGoesOnAndTheBonusIsNotCounted()
		{
			// Set before the level starts, so ads fail to load from the outset. The static flag is
			// reset in finally so a failed assertion can't leave it set for other tests.
			AdNetworkStandIn.FailToLoad = true;
			try
			{
				var session = Play.StartLevel(4);
				LevelManager.Instance.AddScore(100);
				LevelManager.Instance.AddBonus(40);
				Assert.False(AdsManager.Instance.ShowingAds);
				Assert.Equal(100u, LevelManager.Instance.RealScore);

				string screen = null;
				var quit = Play.Capture(() => screen = session.Run(("press Pause|wait 180|" + QuitFromPause).Split('|')));
				Assert.DoesNotContain(Shown, quit.printed);
				Assert.Contains("scene: Empty", screen);
				Assert.Contains("menus: Main Menu", screen);
				Assert.Equal("", quit.errors);
			}
			finally
			{
				AdNetworkStandIn.FailToLoad = false;
			}
		}
	}
}
