/*
 * Runs level 4 through a scripted session to check pausing. It covers the Pause menu freezing
 * time, input and music, the Settings detour and back, quitting through a confirmation and an
 * interstitial to the main menu, game over and retry, and the device back key. Each test starts
 * its own level with Play.StartLevel. Each reads state from the printed screen text and from the
 * game's singletons, such as Time.timeScale and InputManager.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PauseTests
	{
		/// <summary>
		/// True while the audio player reports the current level's music clip as playing. It is
		/// looked up on each read, so after a retry it follows whichever level is loaded then.
		/// </summary>
		static bool MusicPlaying => ServiceLocator.AudioPlayer.IsThisSFXPlaying(LevelInformation.Instance.Music);

		[Fact]
		public void PauseFreezesTheLevelOpensSettingsAndResumes()
		{
			var session = Play.StartLevel(4);

			// The two screens are taken one second apart while paused, and they must be identical.
			// That shows nothing moved or changed while timeScale was 0.
			var paused = session.Run("wait 2", "press Pause", "screen");
			var later = session.Run("wait 1", "screen");
			Assert.Equal(paused, later);
			Assert.Contains("menus: Pause Menu, HUD", paused);
			Assert.Contains("enemy Thug", paused);
			Assert.Equal(0f, Time.timeScale);
			Assert.False(InputManager.Instance.InActiveGameplay);
			Assert.False(MusicPlaying);

			// Settings opens from the pause menu, and Back returns to the pause menu rather than
			// the HUD. The wait lets the menu transition finish before the screen is read.
			Assert.Contains("text Settings Menu/Title: Settings", session.Run("press Settings", "screen"));
			Assert.Contains("button Pause Menu/Quit", session.Run("press Back", "wait 1", "screen"));

			// Resuming must undo each of the three pause effects: timeScale goes back to 1,
			// gameplay input returns and the music plays again.
			Assert.Contains("menus: HUD", session.Run("press Resume", "screen"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(InputManager.Instance.InActiveGameplay);
			Assert.True(MusicPlaying);
		}

		[Fact]
		public void QuitAsksFirstThenLeavesTheLevelForTheMainMenuAfterTheInterstitial()
		{
			var session = Play.StartLevel(4);
			// With zero minutes of required play, leaving the level can show the interstitial at
			// once, so its log line can be looked for.
			AdsManager.Instance.interstitialGameplayMinutes = 0;
			var music = LevelInformation.Instance.Music;

			// Quit only opens a confirmation, and No goes back to the pause menu without leaving
			// the level.
			Assert.Contains("menus: Confirmation Menu", session.Run("press Pause", "press Quit", "screen"));
			Assert.Contains("menus: Pause Menu", session.Run("press No", "screen"));
			string menu = null;
			// Standard output is captured around the confirmed quit so the ads line can be found,
			// while menu keeps the last screen.
			var printed = Play.Capture(() => menu = session.Run("press Quit", "press Yes", "wait 2", "screen")).printed;

			Assert.Contains("[ads] interstitial shown", printed);
			Assert.Contains("scene: Empty", menu);
			// The trailing newline makes Main Menu the last menu listed, so no other menu may stay
			// open beside it.
			Assert.Contains("menus: Main Menu" + Environment.NewLine, menu);
			Assert.Equal(1f, Time.timeScale);
			// The paused level music is stopped, not left paused for a later resume to restart.
			ServiceLocator.AudioPlayer.Resume(music);
			Assert.False(ServiceLocator.AudioPlayer.IsThisSFXPlaying(music));
		}

		[Fact]
		public void EnemiesDefeatingTheHeroEndInGameOverAndRetryReloadsTheLevel()
		{
			var session = Play.StartLevel(4);

			// Waits in one-second steps, up to 90 seconds, for the enemies to defeat the idle
			// hero, and stops as soon as the game-over menu shows.
			for (int second = 0; second < 90 && !MenuGameOver.Instance.IsShown(); second++)
				session.Run("wait 1");
			var over = session.Run("screen");
			Assert.Contains("menus: Game Over Menu" + Environment.NewLine, over);
			Assert.Contains("hp 0/100 Dying", over);
			Assert.False(MusicPlaying);
			// At game over the level music is off and the game-over clip plays instead.
			Assert.True(ServiceLocator.AudioPlayer.IsThisSFXPlaying(LevelManager.Instance.Settings.GameOverClip));

			// Retry reloads the level, whose loading screen again needs a tap before play starts.
			var again = session.Run("press Retry", "wait 2", "tap 0.8 0.5", "wait 1", "screen");
			Assert.Contains("scene: Streets", again);
			Assert.Contains("menus: HUD", again);
			Assert.Contains("hero Sollavik at (0, -2.5) hp 100/100 Waiting", again);
			Assert.True(MusicPlaying);
		}

		[Fact]
		public void BackAfterTheSettingsOpenedFromThePauseWereClosedResumesTheLevel()
		{
			var session = Play.StartLevel(4);

			string screen = null;
			// Back here is the device back key, not a menu button. After Settings has closed it
			// must resume the level, and nothing may reach standard error.
			var errors = Play.Capture(() => screen = session.Run("press Pause", "press Settings", "press Back", "wait 1", "back", "screen")).errors;

			Assert.Contains("menus: HUD" + Environment.NewLine, screen);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("", errors);
		}

		[Fact]
		public void BackPausesALevelResumesThePauseAndQuitsTheMainMenu()
		{
			var session = Play.StartLevel(4);

			// The same key pauses and then resumes, so the HUD and the pause menu each answer it
			// in turn.
			Assert.Contains("menus: Pause Menu", session.Run("back", "screen"));
			Assert.Contains("menus: HUD" + Environment.NewLine, session.Run("back", "screen"));
			// A resumed level hands the key back to the HUD, so it pauses again.
			Assert.Contains("menus: Pause Menu", session.Run("back", "screen"));

			// On the main menu the back key ends the whole session, which Ended reports.
			session.Run("press Quit", "press Yes", "wait 2", "back");
			Assert.True(session.Ended);
		}
	}
}
