/*
 * Checks main-menu features: the leaderboard total of best scores, wrapping in the stencil
 * selector, the music and effects sliders with their mixer levels and stored values, group volumes
 * scaled by master, Back quitting from the main menu, and menu music continuing across menus. Most
 * tests drive a session with commands. The volume test calls the audio settings directly, using
 * variables built by Option and Volume.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests
	{
		[Fact]
		public void LeaderboardsPostsTheSumOfTheNonEndlessBestScores()
		{
			var session = Play.Start();
			var levels = LevelLoaderManager.Instance.settings.levelsList;
			levels.Single(l => l.sceneToLoad == "Streets").bestScoreVariable.SimulatedLocalValue = 1200;
			levels.Single(l => l.sceneToLoad == "Rooftops").bestScoreVariable.SimulatedLocalValue = 300;
			// The endless level gets a large score to show that it is left out of the total.
			levels.Single(l => l.isEndless).bestScoreVariable.SimulatedLocalValue = 5000;

			// The posted total is 1200 + 300 = 1500, without the endless 5000.
			var printed = Play.Capture(() => session.Run("press Leaderboards")).printed;
			// The main menu is reopened so its score text is rebuilt from the new best scores.
			var screen = session.Run("press Stencil", "wait 1", "press Back", "wait 1", "screen");

			Assert.Contains("[leaderboard LEADERBOARD_ID_PLACEHOLDER] 1. Player 1500", printed);
			// The "0,0" format groups thousands, for example 1500 shows as 1,500 under a
			// comma-grouping culture.
			Assert.Contains("text Main Menu/Score: " + 1500.ToString("0,0"), screen);
		}

		[Fact]
		public void StencilWalkWrapsAtBothEndsOfTheUnlockedStencils()
		{
			var session = Play.Start();

			// Previous from the first stencil wraps to the last unlocked one, Star, and Next from
			// there wraps back to Skull.
			var fromFirst = session.Run("press Stencil", "wait 1", "press Previous", "screen");
			var fromLast = session.Run("press Next", "screen");
			var kept = session.Run("press Previous", "press Back", "wait 1", "screen");

			Assert.Contains("image Stencil Select/Stencil: Stencil Star", fromFirst);
			Assert.Contains("image Stencil Select/Stencil: Stencil Skull", fromLast);
			Assert.Contains("menus: Main Menu", kept);
			Assert.Contains("image Main Menu/Current Stencil: Stencil Star", kept);
			// Stepping back to Star and leaving keeps that choice, which is stored as index 2.
			Assert.Equal(2, StencilsManager.Instance.selectedIndex.LocalValue);
		}

		[Fact]
		public void SettingsSlidersStoreTheVolumesAndSetTheMixer()
		{
			var dir = Play.NewDataDir();
			var closed = Play.Start(dataDir: dir).Run("press Settings", "slide Music 0.3", "slide Effects 0.5", "press Back", "wait 1", "screen");
			var mixer = GameSettingsManager.Instance.audioSettings.preDefinedSettings.audioMixer;
			mixer.GetFloat("BGMVolume", out float music);
			mixer.GetFloat("SEVolume", out float effects);

			// A second session on the same data directory reads the slider values back from
			// storage.
			var reopened = Play.Start(dataDir: dir).Run("press Settings", "screen");

			// The mixer receives decibels, 20 times log10 of the slider value, for example 0.3
			// gives about -10.46 dB and 0.5 about -6.02 dB.
			Assert.Equal(20f * Mathf.Log10(0.3f), music, 3);
			Assert.Equal(20f * Mathf.Log10(0.5f), effects, 3);
			Assert.Contains("menus: Main Menu\n", closed);
			Assert.Contains("button Main Menu/Play\n", closed);
			Assert.Contains("slider Settings Menu/Music: 0.3", reopened);
			Assert.Contains("slider Settings Menu/Effects: 0.5", reopened);
		}

		[Fact]
		public void AGroupVolumeMovedWhileMasterIsZeroKeepsItsShareOfMaster()
		{
			Play.Start();
			var audio = GameSettingsManager.Instance.audioSettings;
			var volumes = audio.preDefinedSettings;
			// Each volume gets its own new variable and asset, so no saved value or other group
			// affects this test.
			volumes.masterVolume = Volume();
			volumes.bGM = Option(); volumes.sE = Option(); volumes.mE = Option(); volumes.voice = Option(); volumes.ambient = Option();

			audio.ChangeMasterVolume(1f);
			audio.ChangeBGMVolume(0.6f);
			audio.ChangeMasterVolume(0f);
			audio.ChangeBGMVolume(0.5f);
			audio.ChangeMasterVolume(0.5f);

			// The expected 0.3 is the final master of 0.5 times the 0.6 set while master was 1.
			Assert.Equal(0.3f, volumes.bGM.volume.LocalValue, 3);
		}

		[Fact]
		public void BackOnTheMainMenuQuitsAfterTheSettingsWereClosed()
		{
			var session = Play.Start();

			// Back is sent only after the settings menu has been closed, so it reaches the main
			// menu and ends the session.
			session.Run("press Settings", "press Back", "wait 1", "back");

			Assert.True(session.Ended);
		}

		[Fact]
		public void MenuMusicKeepsPlayingWhenTheMainMenuShowsAgain()
		{
			var session = Play.Start();

			session.Run("wait 2", "press Stencil", "wait 1", "press Back", "wait 1");

			var music = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.clip != null && s.clip.name == "Menu Music" && s.isPlaying).ToArray();
			Assert.Single(music);
			// More than 3 s of playback, after 4 s of waiting, shows that the track kept playing
			// when the main menu came back.
			Assert.True(music[0].time > 3f);
		}

		/// <summary>
		/// Both volume and ratio get their own variable, so the groups share no state.
		/// </summary>
		static AudioOption Option() => new AudioOption { volume = Volume(), ratio = Volume() };

		/// <summary>A volume variable pointing at an asset of its own, as the inspector would set it.</summary>
		static SakuraFloat Volume()
		{
			var volume = new SakuraFloat();
			// The private field sits on SakuraFloat's base type, so it is reached through BaseType
			// with non-public instance binding flags.
			typeof(SakuraFloat).BaseType.GetField("_sakuraVariableSOReference", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(volume, ScriptableObject.CreateInstance<SakuraFloatSO>());
			return volume;
		}
	}
}
