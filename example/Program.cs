// The start: plays the host for the game on an 800x480 Android phone at 240 dpi. It loads the menu,
// then reads commands from standard input, one a line, and after each prints what the device showed
// and what the GUI drew. Saved data lives in PlayerPrefs.txt in the working folder.
using System;
using System.Globalization;
using System.Text;
using com.unity3d.player;
using UnityEngine;

public static class Program
{
	public const string Commands = "commands: wait SECONDS | tap X Y | drag X1 Y1 X2 Y2 | back | home | answer LABEL | network on|off | quit";

	public static void Main ()
	{
		Console.WriteLine (Commands);
		Console.Write (Boot ());
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (Execute (line));
		}
	}

	public static string Boot ()
	{
		Screen.width = 800;
		Screen.height = 480;
		Screen.dpi = 240;
		Application.platform = RuntimePlatform.Android;
		Application.isEditor = false;
		SystemInfo.deviceType = DeviceType.Handheld;
		Levels.Register ();
		Application.LoadLevel (0);
		Host.Frame ();
		Host.Frame ();
		return Shown ();
	}

	/// <summary>
	/// Runs one command and returns what the device showed and the GUI drew after it. Input is fed for
	/// one frame, and one more frame shows what it led to.
	/// </summary>
	public static string Execute (string command)
	{
		string[] words = command.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words [1].Trim () : string.Empty;
		switch (words [0]) {
		case "wait":
			Host.Run (float.Parse (argument, CultureInfo.InvariantCulture));
			break;
		case "tap":
			Touch (argument, 0, TouchPhase.Began);
			Host.Frame ();
			break;
		case "drag":
			Touch (argument, 0, TouchPhase.Began);
			Touch (argument, 2, TouchPhase.Moved);
			Touch (argument, 2, TouchPhase.Ended);
			Host.Frame ();
			break;
		case "back":
			Input.keyDown = KeyCode.Escape;
			Host.Frame ();
			Host.Frame ();
			break;
		case "home":
			Host.ApplicationPause (true);
			Host.Frame ();
			Host.ApplicationPause (false);
			Host.Frame ();
			break;
		case "answer":
			if (!UnityPlayerActivity.Answer (argument)) {
				return "no dialog button " + argument + "\n";
			}
			Host.Frame ();
			break;
		case "network":
			UnityPlayerActivity.networkAvailable = argument == "on";
			break;
		case "quit":
			Host.quit = true;
			return string.Empty;
		default:
			return "unknown command: " + command + "\n" + Commands + "\n";
		}
		return Shown ();
	}

	// Feeds the touch at the point that starts at the given word, in the 800x480 layout with y from
	// the top, for one frame.
	static void Touch (string argument, int word, TouchPhase phase)
	{
		string[] words = argument.Split (' ');
		float x = float.Parse (words [word], CultureInfo.InvariantCulture), y = float.Parse (words [word + 1], CultureInfo.InvariantCulture);
		Input.touches.Add (new Touch (new Vector2 (x / 800 * Screen.width, Screen.height - y / 480 * Screen.height), phase));
		Host.Frame ();
	}

	static string Shown ()
	{
		StringBuilder text = new StringBuilder ();
		foreach (string line in Host.shown) {
			text.Append ("device: ").Append (line).Append ('\n');
		}
		Host.shown.Clear ();
		foreach (GUI.Drawn drawn in GUI.drawn) {
			text.Append ("  ").Append (drawn).Append ('\n');
		}
		return text.ToString ();
	}
}
