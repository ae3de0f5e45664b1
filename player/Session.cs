using System;
using System.Globalization;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// One run of the game: the engine stand-in reset, the scenes registered, the first scene
	/// loaded, then driven by the typed commands. Program and the tests both go through this class.
	/// </summary>
	public class Session
	{
		const int TouchId = 0;

		public bool Ended { get; private set; }

		/// <summary>
		/// A drag or hold ends with its finger still down, so `screen` shows what it was doing; the
		/// next command lifts it first.
		/// </summary>
		bool fingerDown;

		Session() { }

		public static Session Start(string firstScene = Scenes.First, int seed = 0)
		{
			EngineHost.Reset(seed);
			Scenes.RegisterAll();
			EngineHost.LoadFirstScene(firstScene);
			EngineHost.Frame();
			return new Session();
		}

		/// <summary>
		/// Runs one command line and returns what it prints (empty for most commands).
		/// </summary>
		public string Run(string line)
		{
			var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || Ended)
				return string.Empty;
			try
			{
				var output = Execute(words[0], words.Skip(1).ToArray());
				if (EngineHost.QuitRequested)
					Ended = true;
				return output;
			}
			catch (CommandException e)
			{
				return "error: " + e.Message;
			}
		}

		string Execute(string command, string[] args)
		{
			if (fingerDown && command != "screen")
				Lift();
			switch (command)
			{
				case "press":
					Press(Name(args, 0));
					return string.Empty;
				case "slide":
					Slide(Name(args, 1), Number(args, args.Length - 1));
					return string.Empty;
				case "tap":
					Expect(args, 2);
					Tap(ScreenPoint(args, 0));
					return string.Empty;
				case "doubletap":
					Expect(args, 2);
					var point = ScreenPoint(args, 0);
					Tap(point);
					Tap(point);
					return string.Empty;
				case "hold":
					Expect(args, 3);
					Drag(ScreenPoint(args, 0), ScreenPoint(args, 0), Number(args, 2));
					return string.Empty;
				case "drag":
					Expect(args, 5);
					Drag(ScreenPoint(args, 0), ScreenPoint(args, 2), Number(args, 4));
					return string.Empty;
				case "back":
					Expect(args, 0);
					Input.QueueKeyDown(KeyCode.Escape);
					EngineHost.Frame();
					return string.Empty;
				case "wait":
					Expect(args, 1);
					EngineHost.RunFor(Number(args, 0));
					return string.Empty;
				case "screen":
					Expect(args, 0);
					return ScreenPrinter.Print();
				case "quit":
					Expect(args, 0);
					Ended = true;
					return string.Empty;
				default:
					throw new CommandException("unknown command '" + command + "'");
			}
		}

		void Press(string name)
		{
			// Of two menus open at once (the endless screen over the level select), the one drawn on
			// top, later in the hierarchy, gets the click.
			var button = UnityEngine.Object.FindObjectsOfType<Button>()
				.LastOrDefault(b => b.gameObject.name == name && b.IsActive() && b.IsInteractable());
			if (button == null)
				throw new CommandException("no active, interactable button '" + name + "' on screen");
			Handle(() => button.onClick.Invoke());
			EngineHost.Frame();
		}

		void Slide(string name, float value)
		{
			var slider = UnityEngine.Object.FindObjectsOfType<Slider>()
				.FirstOrDefault(s => s.gameObject.name == name && s.IsActive());
			if (slider == null)
				throw new CommandException("no active slider '" + name + "' on screen");
			Handle(() => slider.value = value);
			EngineHost.Frame();
		}

		/// <summary>
		/// A short touch: down for a few frames, then up, then a few frames so the gestures see the
		/// release.
		/// </summary>
		static void Tap(Vector2 point)
		{
			LeanTouch.SetTouch(TouchId, point);
			Frames(3);
			LeanTouch.ReleaseTouch(TouchId);
			Frames(3);
		}

		/// <summary>
		/// A touch held for the given time while it moves in a straight line from one point to the
		/// other (a hold when both are the same). It stays down until the next command.
		/// </summary>
		void Drag(Vector2 from, Vector2 to, float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime));
			for (int i = 0; i <= frames; i++)
			{
				LeanTouch.SetTouch(TouchId, Vector2.Lerp(from, to, (float)i / frames));
				EngineHost.Frame();
			}
			fingerDown = true;
		}

		void Lift()
		{
			LeanTouch.ReleaseTouch(TouchId);
			fingerDown = false;
			Frames(2);
		}

		/// <summary>
		/// An exception in a UI handler is logged and the game goes on, as under Unity's event
		/// system.
		/// </summary>
		static void Handle(Action uiEvent)
		{
			try
			{
				uiEvent();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				EngineHost.Frame();
		}

		static void Expect(string[] args, int count)
		{
			if (args.Length != count)
				throw new CommandException("expected " + count + " argument(s), got " + args.Length);
		}

		/// <summary>
		/// A name may hold spaces: it is every word but the trailing numeric ones.
		/// </summary>
		static string Name(string[] args, int trailing)
		{
			if (args.Length - trailing < 1)
				throw new CommandException("expected a name");
			return string.Join(" ", args.Take(args.Length - trailing));
		}

		static float Number(string[] args, int index)
		{
			if (index < 0 || index >= args.Length || !float.TryParse(args[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
				throw new CommandException("expected a number");
			return value;
		}

		/// <summary>
		/// Screen fractions (0..1, origin bottom-left) to pixels.
		/// </summary>
		static Vector2 ScreenPoint(string[] args, int index)
		{
			float x = Number(args, index), y = Number(args, index + 1);
			if (x < 0 || x > 1 || y < 0 || y > 1)
				throw new CommandException("screen fractions go from 0 to 1");
			return new Vector2(x * Screen.width, y * Screen.height);
		}

		class CommandException : Exception
		{
			public CommandException(string message) : base(message) { }
		}
	}
}
