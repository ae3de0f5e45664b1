using Sakura.Core;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The scenes of the build, registered with the engine by name with the code that builds them.
	/// </summary>
	public static class Scenes
	{
		public const string First = "Preload";
		public const string Empty = "Empty";

		public static void RegisterAll()
		{
			ForgetLastRun();
			Kit.Reset();
			Assets.Build();
			HeroSetup.BuildSettings();
			Items.Build();
			Levels.Build();
			EngineHost.RegisterScene(First, Preload.Build);
			// The backdrop under the kept objects between a level and the menus.
			EngineHost.RegisterScene(Empty, () => { });
			Levels.Register();
			EngineHost.RegisterScene(InputDebugScene.Name, InputDebugScene.Build);
		}

		/// <summary>
		/// A process starts the game once; tests start it many times. Static state the game keeps
		/// for the life of the process is cleared here so a new run starts as the first one does.
		/// </summary>
		static void ForgetLastRun()
		{
			typeof(SakuraSceneManager).GetField(nameof(SakuraSceneManager.NewSceneHasBeenLoaded),
				System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
			Tutorial.Instance = null;
		}
	}
}
