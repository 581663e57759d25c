/*
 * These tests drive the main menu inside Game.Run by sending scripted commands through Game.Do and
 * searching the text it returns. They also check saved prefs, audio mute flags, opened links and
 * the loaded level. Each test calls Game.Start and then sends "back" to get past the notice to the
 * menu, as the last test shows. Statics such as PlayerDataFile keep their values across calls, so
 * a test sets the values it checks after Game.Start.
 */
using System.IO;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuShowsTheSavedHighScoreSlidesTheSettingsBarAndPlayLoadsTheGame ()
	{
		Game.Run (() => {
			Game.Start ();
			// The high score is set before the menu is shown, so the Score label must read it from
			// PlayerDataFile.
			PlayerDataFile.HighScore = 42;
			string menu = Game.Do ("back", "wait 0.2");
			Assert.Contains ("Label Score \"42\"", menu);
			Assert.Contains ("Box Button_Hanger (630, 0, 90, 105)", menu);
			// The same tap toggles the settings bar. The first tap hides Button_Hanger and the
			// second brings it back, each after a 0.2 wait for the slide.
			Game.Do ("tap 750 60");
			Assert.DoesNotContain ("Button_Hanger", Game.Do ("wait 0.2"));
			Game.Do ("tap 750 60");
			Assert.Contains ("Button_Hanger", Game.Do ("wait 0.2"));
			// Play loads level 1, and the pause button is in the text after a 0.02 wait.
			Assert.Contains ("Pause_Pause", Game.Do ("tap 680 400", "wait 0.02"));
			Assert.Equal (1, Application.loadedLevel);
		});
	}

	[Fact]
	public void TheSoundButtonIsSavedAndMutesSoundsAndMusic ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Do ("back", "wait 0.2");
			AudioSource music = GameObject.Find ("Background Music").GetComponent<AudioSource> ();
			Assert.Contains ("Box Pause_Sound_Off", Game.Do ("tap 490 40"));
			// The sound flag is written to the prefs file at once, so reading the file straight
			// from disk sees it.
			Assert.Contains ("IS_SFX_OFF=1", File.ReadAllText (Game.Prefs));
			Assert.True (music.mute);
			Assert.True (GameObject.Find ("Success").GetComponent<AudioSource> ().mute);
			Assert.Contains ("Box Pause_Sound_On", Game.Do ("tap 490 40"));
			Assert.Contains ("IS_SFX_OFF=0", File.ReadAllText (Game.Prefs));
			Assert.False (music.mute);
		});
	}

	[Fact]
	public void TheFacebookButtonOpensTheAppWhenInstalledElseThePageAndMoreGamesOpensTheStore ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Do ("back", "wait 0.2");
			Assert.Contains ("open https://m.facebook.com/", Game.Do ("tap 425 40"));
			// Once the package is listed as installed, the same tap opens the app link instead of
			// the web page.
			UnityPlayerActivity.installedPackages.Add ("com.facebook.katana");
			Assert.Contains ("open fb://profile/", Game.Do ("tap 425 40"));
			Assert.Contains ("open https://play.google.com/store/apps/developer", Game.Do ("tap 100 160"));
		});
	}

	[Fact]
	public void BackDismissesTheNoticeThenAsksForARatingThenToQuit ()
	{
		Game.Run (() => {
			Game.Start ();
			// The notice is still up, so this tap does not start the game and level 0 stays
			// loaded.
			string menu = Game.Do ("tap 680 400");
			Assert.Contains ("BG_Update_Characters", menu);
			Assert.Equal (0, Application.loadedLevel);
			Assert.DoesNotContain ("BG_Update_Characters", Game.Do ("back"));
			Assert.Contains ("dialog Rate Us", Game.Do ("back"));
			// Answering "Now" sets IsAppRated, so the next back skips the rating dialog and asks
			// to quit.
			Assert.Contains ("open market://details?id=", Game.Do ("answer Now"));
			Assert.True (PlayerDataFile.IsAppRated);
			Assert.Contains ("dialog Quit ?", Game.Do ("back"));
			Game.Do ("answer No");
			Assert.False (Host.quit);
			Game.Do ("back", "answer Yes");
			Assert.True (Host.quit);
		});
	}
}
