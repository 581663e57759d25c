/*
 * The program is run twice as a separate dotnet process in the same temporary folder, with
 * commands fed on standard input, to show that saved data survives between runs.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class RestartTests
{
	static string RunExample (string folder, string commands)
	{
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", typeof(Program).Assembly.Location) {
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using (Process example = Process.Start (start)) {
			example.StandardInput.Write (commands);
			// Closing standard input lets the process reach the end of its commands.
			example.StandardInput.Close ();
			// All output is read before WaitForExit, so the child cannot block on a full pipe.
			string output = example.StandardOutput.ReadToEnd ();
			example.WaitForExit ();
			return output;
		}
	}

	[Fact]
	public void HighScoreAndStarsSavedByOneRunAreShownByTheNext ()
	{
		string folder = Directory.CreateTempSubdirectory ().FullName;
		string smash = "wait 1.36\ntap 400 200\n";
		// The first tap plus three repeats of smash make four timed taps, which the next run shows
		// as score 4. The final "quit" ends the process.
		RunExample (folder, "back\ntap 680 400\nwait 2.14\ntap 400 200\n" + smash + smash + smash + "wait 5\nquit\n");
		// The second run sends no "back", and the notice does not appear. The tap opens the store,
		// where the star count is shown.
		string next = RunExample (folder, "wait 0.1\ntap 675 40\n");
		Assert.Contains ("Label Score \"4\"", next);
		Assert.Contains ("Label Star \"1\"", next);
		Assert.DoesNotContain ("BG_Update_Characters", next);
	}
}
