/*
 * Builds the level select's data. Build first fills EndlessMissions from Missions.Build, which
 * reads Items.RewardCrate, so Items.Build must run before it. It then makes one
 * LevelLoaderManagerSettingsSO listing levels 1 to 6. Each level's art and saved best score are
 * keyed by its scene name. Register hands off to LevelScenes.Register, which registers the scenes
 * these entries load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The level list the level select shows and the level scenes it loads.
	/// </summary>
	static class Levels
	{
		/// <summary>Levels playable in release 1; the slot after them shows "next release".</summary>
		public const int PlayableInFirstRelease = 6;

		public static LevelLoaderManagerSettingsSO Settings;
		public static List<UnlockableMission> EndlessMissions;

		public static void Build()
		{
			EndlessMissions = Missions.Build();
			Settings = Kit.Asset<LevelLoaderManagerSettingsSO>("Level Loader Settings", s =>
			{
				s.nextReleaseImage = Kit.Art("Next Release");
				s.lockedLevelFrame = Kit.Art("Locked Level Frame");
				s.minimumBackgroundShowTime = 1f;
				s.levelsList.Add(Level(1, "Tutorial1", "Intro"));
				s.levelsList.Add(Level(2, "Tutorial2"));
				s.levelsList.Add(Level(3, "Tutorial3"));
				s.levelsList.Add(Level(4, "Streets", "Streets Intro"));
				s.levelsList.Add(Level(5, "Rooftops"));
				// Level 6 is the one the endless missions name in their levelNumber, and the only
				// entry marked isEndless.
				var endless = Level(6, "EndlessAlley");
				endless.isEndless = true;
				endless.endlessName = "Alley";
				endless.endlessTagline = "They just keep coming.";
				endless.androidLeaderBoardId = "endless_alley";
				endless.iOsLeaderBoardId = "endless_alley_ios";
				s.levelsList.Add(endless);
			});
		}

		/// <summary>
		/// Levels given no video get "None". For scene "Streets" this looks up art "Streets
		/// Outline", "Streets Button" and "Streets Loading Screen", and a saved int "Streets best
		/// score" that starts at 0.
		/// </summary>
		static LevelToLoadInformation Level(int number, string scene, string video = "None")
		{
			return new LevelToLoadInformation
			{
				levelNumber = number,
				sceneToLoad = scene,
				videoToLoad = video,
				outlineImage = Kit.Art(scene + " Outline"),
				backgroundImage = Kit.Art(scene + " Button"),
				loadingScreen = Kit.Art(scene + " Loading Screen"),
				bestScoreVariable = Assets.Saved<SakuraIntSO, int>(scene + " best score", 0),
			};
		}

		public static void Register()
		{
			LevelScenes.Register();
		}
	}
}
