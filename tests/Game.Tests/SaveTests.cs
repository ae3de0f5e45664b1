/*
 * Checks saving and loading. It covers values kept across two runs on one data folder, switching
 * player slots with CentralDatabase.ChangeSaveFile, values shared by all players, encrypted files
 * and the autosave timer. A second Play.Start on the same folder reads what the first run wrote.
 * Where the disk itself is checked, the file is found through XMLManager.GetFullPath and read
 * directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveTests
	{
		[Fact]
		public void AStencilChosenInOneRunIsThereInTheNext()
		{
			var dir = Play.NewDataDir();
			// Quitting after choosing the next stencil writes the choice before the second run
			// starts on the same folder.
			Play.Start(dataDir: dir).Run("press Stencil", "wait 1", "press Next", "press Back", "wait 1", "quit");

			var screen = Play.Start(dataDir: dir).Run("screen");

			Assert.Contains("image Main Menu/Current Stencil: Stencil Star", screen);
		}

		[Fact]
		public void ChangeSaveFileLoadsTheSlotAndKeepsTheCurrentOneForAnIdOutOfRange()
		{
			var session = Play.Start();
			var stencil = StencilsManager.Instance.selectedIndex;

			// Slot 1 gets the next stencil while slot 0 keeps index 0. Asking for slot 3 leaves
			// slot 0 loaded, and the current player id stays 0.
			CentralDatabase.Instance.ChangeSaveFile(1);
			session.Run("press Stencil", "wait 1", "press Next", "press Back", "wait 1");
			CentralDatabase.Instance.ChangeSaveFile(0);
			int inSlot0 = stencil.LocalValue;
			CentralDatabase.Instance.ChangeSaveFile(3);
			int afterOutOfRange = stencil.LocalValue;
			int slotAfterOutOfRange = GameSettingsManager.Instance.saveFileSettings.currentPlayerID;
			CentralDatabase.Instance.ChangeSaveFile(1);

			Assert.Equal(0, inSlot0);
			Assert.Equal(0, afterOutOfRange);
			Assert.Equal(0, slotAfterOutOfRange);
			Assert.Equal(2, stencil.LocalValue);
			// Slot 1's data is written to a file named for its id.
			Assert.True(File.Exists(XMLManager.GetFullPath("Hanami_SaveID_1")));
		}

		[Fact]
		public void ChangeSaveFileReadsTheSlotAndKeepsTheSharedValuesHeld()
		{
			var session = Play.Start();
			var stencil = StencilsManager.Instance.selectedIndex;
			// A value not affected by the player ID is set to 5, then to 6 while slot 0 is active.
			// After switching to slot 1 it must still read 6, so a slot change does not reload it.
			var shared = Shared();
			shared.SimulatedLocalValue = 5;

			CentralDatabase.Instance.ChangeSaveFile(1);
			var errors = Play.Capture(() => session.Run("press Stencil", "wait 1", "press Next", "press Back", "wait 1")).errors;
			CentralDatabase.Instance.ChangeSaveFile(0);
			shared.SimulatedLocalValue = 6;
			CentralDatabase.Instance.ChangeSaveFile(1);

			Assert.Equal(2, stencil.LocalValue);
			Assert.Equal(6, shared.SimulatedLocalValue);
			Assert.Equal("", errors);
		}

		[Fact]
		public void ASharedValueSavedInDividedFilesUnderAPlayerIsReadInTheNextRun()
		{
			var dir = Play.NewDataDir();
			Play.Start(dataDir: dir);
			// Each run sets divideTemporalFromPersistent right after start and before any slot
			// change. That way the shared value is written to and read from the divided files.
			GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent = true;
			CentralDatabase.Instance.ChangeSaveFile(1);
			Shared().SimulatedLocalValue = 7;
			CentralDatabase.Instance.SaveNonIDSpecificValues();

			Play.Start(dataDir: dir);
			GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.divideTemporalFromPersistent = true;
			// Loading slot 0 in the second run must read the shared value that was saved while
			// player 1 was active.
			CentralDatabase.Instance.ChangeSaveFile(0);

			Assert.Equal(7, Shared().SimulatedLocalValue);
		}

		[Fact]
		public void AnEncryptedSaveIsNotPlainOnDiskAndLoadsAtTheNextStart()
		{
			var dir = Play.NewDataDir();
			var session = Play.Start(dataDir: dir);
			// Encryption is on before the volume change and before the quit that writes the file.
			GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.encryptFiles = true;
			session.Run("press Settings", "slide Music 0.3", "quit");
			var onDisk = File.ReadAllText(XMLManager.GetFullPath("Hanami"));
			var loaded = XMLManager.LoadXML<Database>("Hanami", true);

			var screen = Play.Start(dataDir: dir).Run("press Settings", "screen");

			// The key name must not appear in the raw text, yet the loaded Database still holds
			// it, and the next run shows the slider at 0.3.
			Assert.DoesNotContain("musicVolume", onDisk);
			Assert.True(loaded.PersistentDatabase.ContainsKey("musicVolume"));
			Assert.Contains("slider Settings Menu/Music: 0.3", screen);
		}

		[Fact]
		public void AutoSaveWritesOnItsTimer()
		{
			var session = Play.Start();
			// Sets a one-second timer, restarted so it counts from now, and a best score of 4321
			// on the fourth level (index 3). The score must reach the file after 1.1 s with no
			// explicit save.
			GameSettingsManager.Instance.saveFileSettings.preDefinedSettings.autoSaveTimer = 1f;
			CentralDatabase.Instance.ResetAutoSaveCountdown();
			LevelLoaderManager.Instance.settings.levelsList[3].bestScoreVariable.SimulatedLocalValue = 4321;

			session.Run("wait 1.1");

			Assert.Contains("4321", File.ReadAllText(XMLManager.GetFullPath("Hanami")));
		}

		/// <summary>A variable shared by every player's save (not affected by the player ID).</summary>
		static SakuraIntSO Shared()
		{
			// Makes a fresh instance on each call. The second run's instance, with the same iD,
			// still reads the first run's 7.
			var shared = ScriptableObject.CreateInstance<SakuraIntSO>();
			shared.iD = "sharedCount";
			shared.isAffectedByPlayerID = false;
			return shared;
		}
	}
}
