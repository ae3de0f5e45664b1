// Stand-in for the Unity engine: scene loading. A scene is the build action the start program
// registered under its name (EngineHost.RegisterScene); loads happen at the end of the frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	internal static class SceneLoads
	{
		sealed class PendingLoad
		{
			public string name;
			public LoadSceneMode mode;
			public AsyncOperation operation;   // null for LoadScene
		}

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<PendingLoad> pending = new List<PendingLoad>();

		internal static string activeScene = "";

		internal static void Clear()
		{
			builders.Clear();
			pending.Clear();
			activeScene = "";
		}

		internal static void Register(string name, Action build) { builders[name] = build; }

		internal static bool Exists(string name)
		{
			if (builders.ContainsKey(name))
				return true;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
			return false;
		}

		internal static void Queue(string name, LoadSceneMode mode, AsyncOperation operation)
		{
			pending.Add(new PendingLoad { name = name, mode = mode, operation = operation });
		}

		/// <summary>End of frame: do the due loads; async ones rise to 0.9 and wait for allowSceneActivation.</summary>
		internal static void ProcessPending()
		{
			foreach (PendingLoad load in pending.ToArray())
			{
				AsyncOperation op = load.operation;
				if (op != null && op.progress < 0.9f)
				{
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
					continue;
				}
				if (op != null && !op.allowSceneActivation)
					continue;
				pending.Remove(load);
				Load(load.name, load.mode);
				if (op != null)
				{
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		internal static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				World.DestroyAllExceptKept();
				activeScene = name;
			}
			World.BeginDefer();
			try
			{
				builders[name]();
			}
			finally
			{
				World.EndDefer();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = SceneLoads.activeScene }; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		/// <summary>At the end of the frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (SceneLoads.Exists(sceneName))
				SceneLoads.Queue(sceneName, mode, null);
		}

		/// <summary>Null for an unknown scene, as in Unity.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!SceneLoads.Exists(sceneName))
				return null;
			AsyncOperation op = new AsyncOperation();
			SceneLoads.Queue(sceneName, mode, op);
			return op;
		}
	}
}
