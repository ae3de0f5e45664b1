// Stand-in for the Unity engine: the host-facing side (not Unity's API) with which the start
// program and the tests create the world, register scenes and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Host-facing (not Unity): what the start program and the tests drive the engine with.</summary>
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		/// <summary>A fresh world: no objects, scenes, loads, coroutines or invokes; time 0; seeded Random.</summary>
		public static void Reset(int seed = 0)
		{
			World.DestroyAll();
			World.Clear();
			SceneLoads.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Physics2D.Clear();
			Input.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.unscaledTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = FrameTime;
			Random.InitState(seed);
			PlayerPrefs.Load();
			QuitRequested = false;
		}

		public static void RegisterScene(string name, Action build) { SceneLoads.Register(name, build); }

		/// <summary>
		/// A prefab: the hierarchy the action builds becomes an asset outside the scene, as a Unity
		/// prefab is. It never awakes, updates or collides, is not found by FindObjectOfType, survives
		/// scene loads, and Instantiate(prefab) gives live, active-as-built clones.
		/// </summary>
		public static GameObject CreatePrefab(Func<GameObject> build)
		{
			World.BeginDefer();
			try
			{
				GameObject root = build();
				World.MakeAsset(root);
				return root;
			}
			finally
			{
				World.EndDefer();
			}
		}

		/// <summary>Builds that scene now, as a Single load would.</summary>
		public static void LoadFirstScene(string name)
		{
			if (SceneLoads.Exists(name))
				SceneLoads.Load(name, SceneManagement.LoadSceneMode.Single);
		}

		/// <summary>One frame of exactly 1/60 s of unscaled time.</summary>
		public static void Frame() { World.Frame(FrameTime); }

		/// <summary>Frames until that much unscaled time has passed.</summary>
		public static void RunFor(float seconds)
		{
			float end = Time.unscaledTime + seconds - FrameTime / 2f;
			while (Time.unscaledTime < end)
				Frame();
		}

		public static bool QuitRequested { get; internal set; }

		/// <summary>Every live GameObject, in creation order.</summary>
		public static IReadOnlyList<GameObject> AllGameObjects { get { return World.GameObjects.ToArray(); } }
	}
}
