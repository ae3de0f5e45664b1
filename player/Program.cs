using System;

namespace Player
{
	/// <summary>
	/// The start program: it does the Unity player's part. It starts the game in its first scene
	/// ("Preload", the main menu) or in the scene named by the first argument, then reads one
	/// command a line from standard input (see README) until quit, the end of input or the game
	/// quitting itself.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			var session = Session.Start(args.Length > 0 ? args[0] : Scenes.First);
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
			{
				var output = session.Run(line);
				if (output.Length > 0)
					Console.WriteLine(output);
			}
			return 0;
		}
	}
}
