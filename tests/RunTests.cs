/*
 * These tests play the run itself. They cover road switching and recentring, tap timing, power-up
 * mode, game over with saving, and pausing. Game.Play starts a run, and Game.TapAt, Game.Until and
 * Game.PlayWellUntil advance it to a point. Results are read from shared statics such as
 * PlayerSessionData, PlayerDataFile, ObstacleBoom and GameEvents.
 */
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// This is a shorthand for the static character transform whose z position the tests compare.
	/// </summary>
	static Transform Character { get { return PlayerMovement.character; } }

	[Fact]
	public void TheRunCrossesARoadSwitchAndIsRecentredAndTheBackgroundScrolls ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			Transform hill = GameObject.Find ("Hills_0").transform;
			float hillStart = hill.position.z;
			// Every other hill lies one sprite width (20) plus a gap under maxXOffset (2) ahead of the
			// first; those not in use did not move with it in the first frames (0.32).
			for (int i = 1; i < 3; i++) {
				Assert.InRange (GameObject.Find ("Hills_" + i).transform.position.z - hillStart, 20, 22.5f);
			}
			// The second road is captured before the run, so the check can tell when it becomes
			// the current road.
			Transform second = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
			Transform star = GameObject.Find ("Star_4").transform;
			Game.PlayWellUntil (() => PlayerSessionData.SESSION_STARS == 1 && SwitchRoad.CurrentRoad.startPoint == second);
			// The character has passed z = 1000 and was brought back near the origin, with the road.
			Assert.InRange (Character.position.z, 0, 50);
			Assert.InRange (second.position.z, -50, 0);
			Assert.NotEqual (hillStart, hill.position.z);
			// The first road's obstacles went back to the pool, turned on again, and the next road's
			// came from it in PatternGeneration's order.
			Transform obstacle = GameObject.Find ("ObstaclePool/2_Obstacle").transform;
			Assert.True (obstacle.gameObject.activeSelf);
			Assert.Equal (second, star.parent);
			Assert.Equal (second, GameObject.Find ("6_Obstacle").transform.parent);
			// The star and 6_Obstacle keep a spacing of 140, to three decimal places.
			Assert.Equal (140, GameObject.Find ("6_Obstacle").transform.position.z - star.position.z, 3);
		});
	}

	[Fact]
	public void ATimedTapSmashesTheObstacleAndAnEarlyOneMisses ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			// TapAt(20) is the timed tap. It deactivates the obstacle ahead and adds 1 to power-up
			// progress.
			Game.TapAt (20);
			Transform first = Game.Ahead ();
			Game.Until (() => PlayerSessionData.SESSION_SCORE == 1);
			Assert.False (first.gameObject.activeSelf);
			Assert.Equal (1, ObstacleBoom.CurrentPowerUpProgress);
			// One more frame starts the shake, and after 0.3 the camera is level again.
			Host.Frame ();
			Assert.NotEqual (0, Camera.main.transform.eulerAngles.z);
			Game.Do ("wait 0.3");
			Assert.Equal (0, Camera.main.transform.eulerAngles.z);
			// The 0.02 wait lets the in-game score label refresh.
			Assert.Contains ("Label InGameScore \"1\"", Game.Do ("wait 0.02"));

			// TapAt(60) is early, so the obstacle is not smashed and the score stays at 1 until
			// game over.
			Game.TapAt (60);
			Game.Until (() => GameEvents.GetGameState () == GameEvents.eGameEvents.GameOver);
			Assert.Equal (1, PlayerSessionData.SESSION_SCORE);
		});
	}

	[Fact]
	public void ALateTapMissesTooAsDoesNoTap ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			Game.TapAt (2.5f);
			Game.Until (() => GameEvents.GetGameState () == GameEvents.eGameEvents.GameOver);
			Assert.Equal (0, PlayerSessionData.SESSION_SCORE);
		});
	}

	[Fact]
	public void TheChargedBarStartsPowerUpModeWhichSmashesTheNextObstacleWithoutATap ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			ObstacleBoom.CurrentPowerUpProgress = 9;
			// Below 10 the bar does nothing and shows NotCharged.
			Assert.Contains ("Label NotCharged", Game.Do ("tap 100 420"));
			Assert.False (PlayerMovement.IsPowerUpModeActivated);
			Game.PlayWellUntil (() => PlayerSessionData.SESSION_SCORE == 2);
			// Two smashes from 9 leave progress at 10.
			Assert.Equal (10, ObstacleBoom.CurrentPowerUpProgress);
			Assert.Contains ("Label Charged", Game.Do ("wait 0.02"));

			Game.Do ("tap 100 420");
			// Activating power-up mode resets progress to 0, and the next obstacle is smashed
			// without a tap. The mode ends there, and the run goes on.
			Assert.True (PlayerMovement.IsPowerUpModeActivated);
			Assert.Equal (0, ObstacleBoom.CurrentPowerUpProgress);
			Assert.True (GameObject.Find ("SuperEffect").activeSelf);
			Game.Until (() => PlayerSessionData.SESSION_SCORE == 3);
			Assert.False (PlayerMovement.IsPowerUpModeActivated);
			Assert.Equal (0, ObstacleBoom.CurrentPowerUpProgress);
			Assert.Equal (GameEvents.eGameEvents.GameStart, GameEvents.GetGameState ());
		});
	}

	[Fact]
	public void GameOverSavesHighScoreAndStarsShowsTheScoreCardThenReplayAndHomeWork ()
	{
		Game.Run (() => {
			Game.Start ();
			PlayerDataFile.Stars = 5;
			// The high score is set to 2, so the later check holds only if the session beats it.
			// Five stars plus the one picked up gives 6.
			PlayerDataFile.HighScore = 2;
			Game.Play ();
			GameObject star = GameObject.Find ("Star_4");
			Game.PlayWellUntil (() => PlayerSessionData.SESSION_STARS == 1);
			Assert.False (star.activeSelf);
			int score = PlayerSessionData.SESSION_SCORE;
			Game.Until (() => GameEvents.GetGameState () == GameEvents.eGameEvents.GameOver);
			Assert.Equal (score, PlayerDataFile.HighScore);
			Assert.Equal (6, PlayerDataFile.Stars);
			// At game over the parallax stops, the music stops and the failure sound plays.
			Assert.Equal (0, ParallaxSystem.LAYER_DAMPING);
			Assert.False (GameObject.Find ("Background Music").GetComponent<AudioSource> ().isPlaying);
			Assert.True (GameObject.Find ("Failure").GetComponent<AudioSource> ().isPlaying);

			// The score card comes in two steps. After 0.3 the door is still there and there is no
			// replay button. After another 0.3 the door is gone, the camera is within 5 behind the
			// character, and the score and replay button show.
			string card = Game.Do ("wait 0.3");
			Assert.DoesNotContain ("Button_replay", card);
			Assert.NotNull (GameObject.Find ("Door"));
			card = Game.Do ("wait 0.3");
			Assert.InRange (Camera.main.transform.position.z - Character.position.z, -5, 0);
			Assert.Null (GameObject.Find ("Door"));
			Assert.Contains ("GUIText Count_2 \"" + score + "\"", card);
			Assert.Contains ("Button Button_replay", card);

			// Replay reloads level 1 with the session score reset.
			Game.Do ("tap 700 420", "wait 0.02");
			Assert.Equal (1, Application.loadedLevel);
			Assert.Equal (0, PlayerSessionData.SESSION_SCORE);
			Assert.Equal (GameEvents.eGameEvents.GameStart, GameEvents.GetGameState ());
			Game.TapAt (60);
			Game.Until (() => GameEvents.GetGameState () == GameEvents.eGameEvents.GameOver);
			// A lower score does not overwrite the saved high score.
			Assert.Equal (score, PlayerDataFile.HighScore);
			// The home button returns to level 0, where the menu shows the saved score.
			Game.Do ("wait 0.6", "tap 80 420");
			Assert.Equal (0, Application.loadedLevel);
			Assert.Contains ("Label Score \"" + score + "\"", Game.Do ("wait 0.02"));
		});
	}

	[Fact]
	public void TheBackKeyPausesAndPlayResumes ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			Game.Do ("wait 0.5");
			AudioSource music = GameObject.Find ("Background Music").GetComponent<AudioSource> ();
			Assert.True (music.isPlaying);
			string paused = Game.Do ("back");
			Assert.Contains ("Box Pause_BG", paused);
			Assert.Equal (GameEvents.eGameEvents.GamePause, GameEvents.GetGameState ());
			// With timeScale at 0, the character does not move during the one-second wait.
			Assert.Equal (0, Time.timeScale);
			Assert.False (music.isPlaying);
			float z = Character.position.z;
			Game.Do ("wait 1");
			Assert.Equal (z, Character.position.z);

			// The tap resumes play, and the 0.1 wait lets the character move on.
			Game.Do ("tap 420 200", "wait 0.1");
			Assert.Equal (GameEvents.eGameEvents.GameStart, GameEvents.GetGameState ());
			Assert.True (music.isPlaying);
			Assert.True (Character.position.z > z);
		});
	}

	[Fact]
	public void ThePauseButtonAndTheAppGoingAwayPauseAndThePauseScreenTogglesSoundAndGoesHome ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			Game.Do ("tap 50 60");
			Assert.Equal (GameEvents.eGameEvents.GamePause, GameEvents.GetGameState ());
			// Resuming and then sending "home" pauses the game again.
			Game.Do ("tap 420 200", "home");
			Assert.Equal (GameEvents.eGameEvents.GamePause, GameEvents.GetGameState ());

			// The pause screen's sound toggle saves IsSFXOff and mutes sounds. The second tap
			// unmutes them.
			Assert.Contains ("Pause_Sound_Off", Game.Do ("tap 230 200"));
			Assert.True (PlayerDataFile.IsSFXOff);
			Assert.True (GameObject.Find ("Smash").GetComponent<AudioSource> ().mute);
			Assert.Contains ("Pause_Sound_On", Game.Do ("tap 230 200"));
			Assert.False (GamePlayMusic.IsMute);

			Game.Do ("tap 600 200");
			Assert.Equal (0, Application.loadedLevel);
		});
	}
}
