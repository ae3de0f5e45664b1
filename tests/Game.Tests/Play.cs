using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Starts the game through the start program's own Session, with its save files in a fresh
	/// folder of its own unless a test hands one in.
	/// </summary>
	static class Play
	{
		public static Session Start(string scene = Scenes.First, string dataDir = null)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir ?? NewDataDir());
			return Session.Start(scene);
		}

		/// <summary>
		/// Starts the game and goes into level n as a player does: level select, the level's
		/// button, the loading screen, a touch. Levels up to n count as cleared and seen.
		/// </summary>
		public static Session StartLevel(int number, string dataDir = null)
		{
			var session = Start(dataDir: dataDir);
			var loader = LevelLoaderManager.Instance;
			loader.maxClearedLevel.LocalValue = number;
			loader.maxSeenLevel.LocalValue = number;
			session.Run("press Play", "wait 1", "press Level" + number, "wait 2", "tap 0.8 0.5", "wait 1");
			return session;
		}

		public static string NewDataDir()
		{
			var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>Runs the commands one after another and returns what the last one printed.</summary>
		public static string Run(this Session session, params string[] commands)
		{
			string output = string.Empty;
			foreach (var command in commands)
				output = session.Run(command);
			return output;
		}

		/// <summary>Runs the play with the game's standard output and error captured, and returns both.</summary>
		public static (string printed, string errors) Capture(Action play)
		{
			var console = (Console.Out, Console.Error);
			var printed = new StringWriter();
			var errors = new StringWriter();
			Console.SetOut(printed);
			Console.SetError(errors);
			try { play(); }
			finally
			{
				Console.SetOut(console.Item1);
				Console.SetError(console.Item2);
			}
			return (printed.ToString(), errors.ToString());
		}
	}
}
