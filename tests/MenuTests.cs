using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuShowsTheSavedHighScoreAndPlayLoadsTheGame ()
	{
		Game.Run (() => {
			Game.Start ();
			PlayerDataFile.HighScore = 42;
			Assert.Contains ("Label Score \"42\"", Game.Do ("wait 0.1"));
			Assert.Contains ("Pause_Pause", Game.Play ());
			Assert.Equal (1, Application.loadedLevel);
		});
	}
}
