// Test helper: starts the example afresh in this process, as a new run of the program would, with
// saved data in a file of the test's own, and plays it by the example's commands.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Game
{
	public static string Prefs;

	/// <summary>
	/// Runs the test body as a new run of the program: in a fresh load of the game, the engine
	/// stand-in, the example and these tests, so every static starts as at program start. The body
	/// captures nothing.
	/// </summary>
	public static void Run (Action body)
	{
		if (AssemblyLoadContext.GetLoadContext (typeof(Game).Assembly) != AssemblyLoadContext.Default) {
			body ();
			return;
		}
		Fresh context = new Fresh ();
		Assembly tests = context.LoadFromAssemblyPath (typeof(Game).Assembly.Location);
		MethodBase method = tests.ManifestModule.ResolveMethod (body.Method.MetadataToken);
		object target = method.IsStatic ? null : method.DeclaringType.GetField ("<>9", BindingFlags.Static | BindingFlags.Public).GetValue (null);
		try {
			method.Invoke (target, null);
		} catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
		}
	}

	class Fresh : AssemblyLoadContext
	{
		public Fresh () : base (true)
		{
		}

		protected override Assembly Load (AssemblyName name)
		{
			string path = Path.Combine (Path.GetDirectoryName (typeof(Game).Assembly.Location), name.Name + ".dll");
			return name.Name.StartsWith ("xunit") || !File.Exists (path) ? null : LoadFromAssemblyPath (path);
		}
	}

	/// <summary>Boots the example with saved data in a new file.</summary>
	public static string Start ()
	{
		Prefs = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".txt");
		PlayerPrefs.path = Prefs;
		return Program.Boot ();
	}

	public static string Do (params string[] commands)
	{
		string shown = string.Empty;
		foreach (string command in commands) {
			shown += Program.Execute (command);
		}
		return shown;
	}

	/// <summary>From the menu, past the new characters notice, into a run.</summary>
	public static string Play ()
	{
		return Do ("back", "tap 680 400", "wait 0.02");
	}

	/// <summary>Runs frames until the condition holds, failing after the given game seconds.</summary>
	public static void Until (Func<bool> condition, float seconds = 10)
	{
		for (float t = 0; !condition (); t += Time.frameStep) {
			Assert.True (t < seconds, "timed out");
			Host.Frame ();
		}
	}

	/// <summary>The obstacle the runner's ray meets ahead, as PlayerMovement looks for it, or null.</summary>
	public static Transform Ahead ()
	{
		Transform character = PlayerMovement.character;
		RaycastHit hit;
		Ray ray = new Ray (character.position + new Vector3 (0, 0.2f, 0), character.forward);
		return Physics.Raycast (ray, out hit, 100f, 1 << 10) ? hit.transform : null;
	}

	/// <summary>Waits until the next obstacle is this far ahead, then taps the screen.</summary>
	public static string TapAt (float distance)
	{
		Until (() => Ahead () != null && Ahead ().position.z - PlayerMovement.character.position.z <= distance);
		return Do ("tap 400 200");
	}

	/// <summary>Plays well: taps each obstacle in the middle of the hit window, until the condition holds.</summary>
	public static void PlayWellUntil (Func<bool> condition, float seconds = 60)
	{
		Until (() => {
			Transform next = Ahead ();
			if (next != null && !PlayerMovement.isTapped && next.position.z - PlayerMovement.character.position.z <= 20) {
				Do ("tap 400 200");
			}
			return condition ();
		}, seconds);
	}
}
