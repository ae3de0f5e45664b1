/*
 * Builds the session's shared asset objects in one pass and keeps them in static fields that other
 * setup code reads. Build has to run before any call to Sound, including the calls in hero, enemy
 * and combat setup, because Sound routes every clip through the mixer that Build stores in
 * AudioSettings. Saved and Stencil turn an id and a starting value into a persistent variable
 * asset. Var wraps such an asset in a component-side reference. Some fields are written by their
 * serialized names through Kit.Set instead of by plain assignment.
 */
using System.Collections.Generic;
using Sakura;
using SollaVik.Audio;
using UnityEngine;
using UnityEngine.Audio;

namespace Player
{
	/// <summary>
	/// The project's assets that the scenes point at: settings (ScriptableObject.CreateInstance with
	/// the values the jobs need), saved variables, sounds. Made once per session, like assets that
	/// outlive every scene.
	/// </summary>
	static class Assets
	{
		/// <summary>
		/// Each of these stays null until Build runs; Build sets each once, and other setup code
		/// then reads it.
		/// </summary>
		public static SaveFileSettingsSO SaveFileSettings;
		public static AudioSettingsSO AudioSettings;
		public static MenuAudiosSO MenuAudios;
		public static ReleaseManagerSettingsSO Release;
		public static StencilsManagerSettingsSO Stencils;
		public static MenuLevelResultsSettingsSO LevelResults;
		public static MenuEndlessSettingsSO Endless;
		public static UnlockablesManagerSettingsSO Unlockables;
		public static LevelManagerSettingsSO LevelManager;
		public static ObjectPoolSettingsSO PoolDefaults;

		public static SakuraIntSO MaxSeenLevel, MaxClearedLevel, SelectedStencil, MaxCompletedTutorial;
		public static SakuraFloatSO MusicVolume, SfxVolume;

		public static void Build()
		{
			// Save slots for callers of CentralDatabase.ChangeSaveFile (the file has no slot suffix until
			// one is chosen) and the autosave on its default timer.
			SaveFileSettings = Kit.Asset<SaveFileSettingsSO>("Save File Settings", s =>
			{
				s.divideSaveFilesByPlayerID = true;
				s.maxPlayerIDNumber = 3;
				s.autoSaveEnabled = true;
			});
			// This must come before the first Sound call, because Sound looks up its mixer group
			// in this mixer and takes the first match for "SE" or "BGM".
			AudioSettings = Kit.Asset<AudioSettingsSO>("Audio Settings", a => a.audioMixer = AudioMixer.Placeholder("Mixer", "BGM", "SE"));
			MenuAudios = Kit.Asset<MenuAudiosSO>("Menu Audios", a =>
			{
				a.serializedRegresarClip = Sound("Back");
				a.serializedBotonClip = Sound("Button");
				a.serializedMoverCursorClip = Sound("Cursor");
				// This is the only clip sent to the "BGM" group; every other clip takes the
				// default "SE" group.
				a.music = Sound("Menu Music", 60f, "BGM");
			});

			MaxSeenLevel = Saved<SakuraIntSO, int>("maxSeenLevel", 0);
			MaxClearedLevel = Saved<SakuraIntSO, int>("maxClearedLevel", 1);
			SelectedStencil = Saved<SakuraIntSO, int>("selectedStencil", 0);
			MaxCompletedTutorial = Saved<SakuraIntSO, int>("maxCompletedTutorialLevelNumber", 0);
			MusicVolume = Saved<SakuraFloatSO, float>("musicVolume", 1f);
			SfxVolume = Saved<SakuraFloatSO, float>("sfxVolume", 1f);

			Release = Kit.Asset<ReleaseManagerSettingsSO>("Release Settings");
			// The dictionary is keyed by release number, so release 1 maps to
			// Levels.PlayableInFirstRelease, and each tip below carries the release it needs.
			var maxAllowedLevels = new OrderedDictionary_Int_Int();
			maxAllowedLevels.Add(1, Levels.PlayableInFirstRelease);
			// Kit.Set writes the field by its name, so this string must match the field on
			// ReleaseManagerSettingsSO exactly.
			Kit.Set(Release, "_maxAllowedLevels", maxAllowedLevels);
			Kit.Set(Release, "_tipsPool", new List<LoadingSceneTip>
			{
				new LoadingSceneTip { tip = "Drag on the left half of the screen to move.", neededRelease = 1 },
				new LoadingSceneTip { tip = "Tap on the right half to chain a combo.", neededRelease = 1 },
				new LoadingSceneTip { tip = "Spray over the graffiti with your stencil for a bonus.", neededRelease = 2 },
			});

			Stencils = Kit.Asset<StencilsManagerSettingsSO>("Stencils", s =>
			{
				// Each stencil's unlocked flag is its own saved bool keyed by the name plus "
				// unlocked". For example, "Stencil Crown unlocked" starts as false.
				s.stencils.Add(Stencil("Stencil Skull", true, Color.white));
				s.stencils.Add(Stencil("Stencil Crown", false, Color.yellow));
				s.stencils.Add(Stencil("Stencil Star", true, Color.red));
				s.stencils.Add(Stencil("Stencil Flame", false, new Color(1f, 0.5f, 0f, 1f)));
				s.stencils.Add(Stencil("Stencil Heart", false, Color.red));
			});

			LevelResults = Kit.Asset<MenuLevelResultsSettingsSO>("Level Results Settings", s =>
			{
				s.normalLevelCompleteGraphic = Kit.Art("Level Complete");
				s.endlessLevelCompleteGraphic = Kit.Art("Endless Complete");
			});
			Endless = Kit.Asset<MenuEndlessSettingsSO>("Endless Settings", s => s.allRewardsUnlockedSprite = Kit.Art("All Rewards"));
			Unlockables = Kit.Asset<UnlockablesManagerSettingsSO>("Unlockables Settings", s =>
			{
				s.lockedMissionRewardSprite = Kit.Art("Locked Reward");
				s.currentMissionRewardLock = Kit.Art("Mini Lock");
			});
			LevelManager = Kit.Asset<LevelManagerSettingsSO>("Level Manager Settings", s =>
			{
				s.graffitiSpawnSE = Sound("Graffiti Spawn");
				s.canSpraySE = Sound("Can Spray");
				s.successfulSpray = Sound("Successful Spray");
				s.gameOverClip = Sound("Game Over", 3f);
				s.onLevelClearedClip = Sound("Level Cleared", 2f);
				s.explosionClip = Sound("Explosion");
			});
			PoolDefaults = Kit.Asset<ObjectPoolSettingsSO>("Default Pool Settings", s =>
			{
				s.maxPoolSizeOption = ObjectPoolSettingsSO.PoolSizeOptions.IndefiniteMax;
				s.preLoadOptions = ObjectPoolSettingsSO.PreLoadOptions.AllAtOnce;
				s.initialPoolSize = 1;
				// The gradual-growth asset is created with its default values only.
				s.graduallyIncreasePoolSettingsSO = Kit.Asset<GraduallyIncreasePoolSettingsSO>("Gradual Pool Growth");
			});
		}

		/// <summary>
		/// A saved progress or settings variable: loaded from the save files on first use and saved
		/// at once when the game writes its LocalValue.
		/// </summary>
		public static TSO Saved<TSO, TValue>(string id, TValue initial) where TSO : SakuraVariableSO<TValue>
			where TValue : System.IComparable<TValue>, System.IEquatable<TValue>
		{
			return Kit.Asset<TSO>(id, v =>
			{
				v.iD = id;
				v.variableName = id;
				v.initialValue = initial;
				v.loadType = BaseSakuraVariableSO.EVariableLoadType.LoadSavedValue;
				v.persistenceType = BaseSakuraVariableSO.EVariablePersistenceType.ImmediatePersistent;
				v.hasBeenInitialized = true;
			});
		}

		/// <summary>The inspector's reference from a component's variable field to its asset.</summary>
		public static TVar Var<TVar>(object asset) where TVar : new()
		{
			// Kit.Set hands back the new instance, so the result is a fresh TVar whose reference
			// field points at the given asset.
			return Kit.Set(new TVar(), "_sakuraVariableSOReference", asset);
		}

		/// <summary>
		/// By default a clip is a half-second placeholder on the "SE" group. Sound reads
		/// AudioSettings, so calling it before Build has set that field fails with a null
		/// reference.
		/// </summary>
		public static AudioClipSO Sound(string name, float length = 0.5f, string mixerGroup = "SE")
		{
			return Kit.Asset<AudioClipSO>(name, s =>
			{
				s.serializedClip = AudioClip.Placeholder(name, length);
				// This takes the first group the mixer returns for the name. A name with no match
				// gives an empty array, and indexing it throws.
				s.serializedMixerGroup = AudioSettings.audioMixer.FindMatchingGroups(mixerGroup)[0];
			});
		}

		/// <summary>
		/// The sprite and the saved unlocked flag are both keyed by the stencil name.
		/// </summary>
		static StencilSettings Stencil(string name, bool unlocked, Color color)
		{
			return new StencilSettings
			{
				sprite = Kit.Art(name),
				unlocked = Saved<SakuraBoolSO, bool>(name + " unlocked", unlocked),
				canSprayColor = color,
			};
		}
	}
}
