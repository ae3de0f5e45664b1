// Stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs, Input, Screen, LayerMask,
// Handheld and the SocialPlatforms/Assertions namespaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Simulated clocks, advanced by EngineHost.Frame; never the wall clock.</summary>
	public static class Time
	{
		/// <summary>
		/// Simulated clocks, console logging, settings in a text file and fixed screen and platform
		/// values stand in for Unity's services, with the host advancing Time and calling
		/// Input.BeginFrame each frame.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 1f / 60f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static bool developerConsoleVisible { get; set; }
		/// <summary>
		/// Always false here, while Unity reports true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		static void Write(string kind, object message)
		{
			Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogErrorFormat(Object context, string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }

		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>The folder named by GAME_DATA_DIR, else "Game" under the local application data; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	/// <summary>Kept in a file "PlayerPrefs.txt" in persistentDataPath: one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		public static void Save() { File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value)); }

		public static float GetFloat(string key, float defaultValue)
		{
			string text;
			if (values.TryGetValue(key, out text) && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value))
				return value;
			return defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			// Every SetFloat rewrites the whole file at once, whereas Unity keeps changes in
			// memory until PlayerPrefs.Save or quitting.
			Save();
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Host-facing: GetKeyDown(key) is true during the next frame only.</summary>
		public static void QueueKeyDown(KeyCode key) { queued.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(queued);
			queued.Clear();
		}

		internal static void Clear()
		{
			down.Clear();
			queued.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values here, unlike Unity, which reports the real display.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static float dpi { get { return 400f; } }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Heroes", "Enemies" };

		/// <summary>Unity's built-in layers, and the user layers the game asks for from 8 on; -1 when unknown.</summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public enum FullScreenMovieControlMode
	{
		Minimal = 1,
		Hidden = 3
	}

	public class Handheld
	{
		/// <summary>Prints "[movie] name" to standard output and returns at once.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.WriteLine("[movie] " + path);
			return true;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { }

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}
}

namespace UnityEngine.Assertions
{
	// Imported by game files; nothing in it is used.
	internal static class Assert { }
}
