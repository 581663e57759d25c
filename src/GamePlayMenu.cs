/*
 * Runs the in-game screen as a small state machine. Game events and the failure animation move it
 * between play, pause and game over. Update reads the Escape (Back) key and times the door break,
 * and OnGUI draws the controls for the current state each frame. ChangeState is the one place
 * where a state's side effects are applied, such as time scale, music, ads and the score card.
 */
using UnityEngine;

public class GamePlayMenu : MonoBehaviour
{

	enum MenuState
	{
		NONE,
		GAME_PLAY,
		PAUSE,
		GAME_OVER}

	;

	MenuState state;
	Vector3[] pauseButtonsInitPositions;
	public GUISkin menuSkin;
	Animator animator;
	/// <summary>
	/// Cleared while an interstitial is open, so OnGUI greys out its buttons and ignores them. Each
	/// state change, and the interstitial closing, sets it back.
	/// </summary>
	bool enableGUI;
	public GameObject scoreCard;
	/// <summary>
	/// Seconds left before the door breaks after game over. The end-of-round buttons appear only
	/// once it has dropped below zero.
	/// </summary>
	float doorBreakTime;
	public GameObject door;
	public ParticleSystem doorBreak;
	public GameObject brokenDoor;

	void Awake ()
	{
		// Awake runs before Start, so these handlers are in place before Start fires GameStart.
		GameEvents.RegisterEvent (GameEvents.eGameEvents.GameStart, OnGameStart);
		GameEvents.RegisterEvent (GameEvents.eGameEvents.GamePause, OnGamePause);
		GameEvents.RegisterEvent (GameEvents.eGameEvents.GameOver, OnGameOver);
	}

	/// <summary>
	/// Static, so the count survives scene reloads. The first two loads take it to 1 and 0, and the
	/// third to -1, which shows a full-screen ad and resets it to 2.
	/// </summary>
	private static int adCount = 2;
	void DecideFONT ()
	{
		GUIStyle Score = menuSkin.FindStyle ("InGameScore");
		GUIStyle ScoreBg = menuSkin.FindStyle ("InGameScorebg");
		GUIText countDown2 = null, countDown3 = null;
		foreach (Transform tr in brokenDoor.transform) {
			if (tr.name == "Count_2") {
				countDown2 = tr.GetComponent<GUIText> ();
			} else if (tr.name == "Count_3") {
				countDown3 = tr.GetComponent<GUIText> ();
			}
		}
		// Sizes are raised only for the two densest classes, and lower densities keep the skin's
		// sizes. The xhdpi and xxhdpi cases also need Count_2 and Count_3 children under
		// brokenDoor.
		switch (DisplayMetricsUtil.GetResolutionType()) {
			case DisplayMetricsUtil.ResolutionType.ldpi:
				break;
			case DisplayMetricsUtil.ResolutionType.mdpi:
				break;
			case DisplayMetricsUtil.ResolutionType.hdpi:
				break;
			case DisplayMetricsUtil.ResolutionType.xhdpi:
			Score.fontSize = 80;
			ScoreBg.fontSize = 75;
			countDown3.fontSize = 120;
			countDown2.fontSize = 135;
			break;
			case DisplayMetricsUtil.ResolutionType.xxhdpi:
			Score.fontSize = 104;
			ScoreBg.fontSize = 100;
			countDown3.fontSize = 160;
			countDown2.fontSize = 180;
			break;
		}



	}

	// Use this for initialization
	void Start ()
	{
		PlayerSessionData.Reset ();
		AndroidInterface.SetLoadingBar (false);
		animator = GameObject.Find (CharacterChanger.GetSelectedPlayerName ()).GetComponent<Animator> ();
		state = MenuState.NONE;
		LeadBolt.CacheAppAd ();
		adCount--;
		if (adCount < 0) {
			LeadBolt.DestroyBannerAd ();
			LeadBolt.ShowAppAd ();
			adCount = 2;
		}
		DecideFONT ();
		// Fired last, after fonts and ads are set up. This is what moves the state from NONE to
		// GAME_PLAY.
		GameEvents.TriggerEvent (GameEvents.eGameEvents.GameStart);



	}

	// event handler
	public void OnGameStart ()
	{
		ChangeState (MenuState.GAME_PLAY);
	}
	
	// event handler
	public void OnGamePause ()
	{
		ChangeState (MenuState.PAUSE);
	}
	
	// event handler
	public void OnGameOver ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While an ad is loaded, Escape only hides it, and the state machine is skipped for that
		// frame.
		if (LeadBolt.isAdLoaded) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				LeadBolt.HideAd ();
			}
		} else {
			switch (state) {
			case MenuState.NONE:
				break;
			case MenuState.GAME_PLAY:
				if (Input.GetKeyDown (KeyCode.Escape)) {
					// Pausing happens only while GetGameState reports GameStart, so presses made
					// in any other game state do nothing.
					if (GameEvents.GetGameState () == GameEvents.eGameEvents.GameStart) {
						GameEvents.TriggerEvent (GameEvents.eGameEvents.GamePause);
					}
				}
				break;
			case MenuState.PAUSE:
				break;
			case MenuState.GAME_OVER:
				// Counts down from the 0.5 s set in ChangeState, which is about 30 frames at 60
				// fps. On the frame it crosses zero, it swaps the door for the broken one and
				// plays the particles and the smash sound once.
				if (doorBreakTime > 0) {
					doorBreakTime -= Time.deltaTime;
					if (doorBreakTime < 0) {
						door.SetActive (false);
						brokenDoor.SetActive (true);
						doorBreak.Play ();
						GamePlaySounds.play ("Smash");
					}
				}
				break;
			default:
				break;
			}
		}
	}
	

	
	void OnGUI ()
	{
		GUI.skin = menuSkin;
		GUI.enabled = enableGUI;
		switch (state) {
		case MenuState.NONE:
			break;
		case MenuState.GAME_PLAY:
			// Pause option
			if (GameEvents.GetGameState () == GameEvents.eGameEvents.GameStart) {
				if (GUI.Button (PseudoRect.SetRect (new Rect (0, 0, 109, 128)), string.Empty, "Pause_Pause")) {
					GameEvents.TriggerEvent (GameEvents.eGameEvents.GamePause);
				}
				GUI.Label (PseudoRect.SetRect (330, 340, 180, 180), PlayerSessionData.SESSION_STARS + string.Empty, "Star");
				GUI.Label (PseudoRect.SetRect (new Rect (650, 0, 110, 130)), PlayerSessionData.SESSION_SCORE + string.Empty, "InGameScore");
				GUI.Label (PseudoRect.SetRect (new Rect (650, 0, 110, 130)), PlayerSessionData.SESSION_SCORE + string.Empty, "InGameScorebg");
				GUI.BeginGroup (PseudoRect.SetRect (new Rect (10, 370, 250, 100)));
				if (GUI.Button (PseudoRect.SetRect (new Rect (0, 0, 250, 100)), string.Empty, "PowerUp_BG")) {
					// The power-up fires only when progress is exactly 10, and using it resets
					// progress to 0.
					if (ObstacleBoom.CurrentPowerUpProgress == 10f) {
						animator.SetTrigger ("SuperAnimTrigger");
						ObstacleBoom.CurrentPowerUpProgress = 0;
						PlayerMovement.IsPowerUpModeActivated = true;
					}
				}
				// This group clips the foreground bar to the progress: at 5 the bar is 5/11*250,
				// about 114 wide, and at 10 it is about 227.
				GUI.BeginGroup (PseudoRect.SetRect (new Rect (0, 0, ObstacleBoom.CurrentPowerUpProgress / 11f * 250, 100)));
				GUI.Label (PseudoRect.SetRect (new Rect (0, 0, 250, 100)), string.Empty, "PowerUp_FG");
				GUI.EndGroup ();
				if (ObstacleBoom.CurrentPowerUpProgress == 10f) {
					GUI.Label (PseudoRect.SetRect (new Rect (0, 0, 250, 100)), string.Empty, "Charged");
				} else {
					GUI.Label (PseudoRect.SetRect (new Rect (0, 0, 250, 100)), string.Empty, "NotCharged");
				}
				
				GUI.EndGroup ();
			}
			break;
		case MenuState.PAUSE:
			GUI.Box (PseudoRect.SetRect (new Rect (0, 0, 800, 480)), string.Empty, "Pause_BG");
			GUI.BeginGroup (PseudoRect.SetRect (new Rect (200, 100, 600, 280)));
			// The button shown follows GamePlaySounds.IsMute, while a click writes
			// PlayerDataFile.IsSFXOff.
			if (GamePlaySounds.IsMute) {
				if (GUI.Button (PseudoRect.SetRect (new Rect (0, 0, 195, 256)), string.Empty, "Pause_Sound_Off")) {
					PlayerDataFile.IsSFXOff = false;
				}
			} else {
				if (GUI.Button (PseudoRect.SetRect (new Rect (0, 0, 195, 256)), string.Empty, "Pause_Sound_On")) {
					PlayerDataFile.IsSFXOff = true;
				}
			}
			if (GUI.Button (PseudoRect.SetRect (new Rect (70, 0, 256, 252)), string.Empty, "Pause_Play")) {
				// Resuming fires GameStart, which OnGameStart turns back into GAME_PLAY.
				GameEvents.TriggerEvent (GameEvents.eGameEvents.GameStart);
			}
			if (GUI.Button (PseudoRect.SetRect (new Rect (270, 0, 180, 256)), string.Empty, "Pause_Home")) {
				Application.LoadLevel (0);
			}
			GUI.EndGroup ();
			break;
		case MenuState.GAME_OVER:
			if (doorBreakTime < 0) {
				GUI.BeginGroup (PseudoRect.SetRect (new Rect (10, 330, 800, 168)));
				if (GUI.Button (PseudoRect.SetRect (new Rect (10, -20, 130, 168)), string.Empty, "Pause_Home")) {
					Application.LoadLevel (0);
				}
				if (GUI.Button (PseudoRect.SetRect (new Rect (630, 0, 130, 168)), string.Empty, "Button_replay")) {
					Application.LoadLevel (Application.loadedLevel);
				}
				
				GUI.EndGroup ();
			}
			break;
		default:
			break;
		}
	}


	
	void ChangeState (MenuState state)
	{
		// A request for the current state is ignored, so re-sent events don't replay views, ads or
		// sounds.
		if (this.state != state) {
			this.state = state;
			// Every change starts from normal speed and an enabled GUI, so leaving PAUSE unfreezes
			// the game. Only PAUSE then sets the scale to 0.
			Time.timeScale = 1;
			enableGUI = true;
			switch (state) {
			case MenuState.NONE:
				break;
			case MenuState.GAME_PLAY:
				AndroidInterface.SendView ("Game Play Screen");
				LeadBolt.ShowBannerAd ();
				GamePlayMusic.ResumeAll ();
				break;
			case MenuState.PAUSE:
				AndroidInterface.SendView ("Pause Screen");
				Time.timeScale = 0f;
				GamePlaySounds.StopAll ();
				GamePlayMusic.StopAll ();
				break;
			case MenuState.GAME_OVER:
				AndroidInterface.SendView ("Game Over Screen");
				LeadBolt.CacheAppAd ();
				doorBreakTime = .5f;
				scoreCard.SetActive (true);
				// The broken door stays hidden until Update's timer runs out. Every child of it
				// must carry a GUIText, since each one is given the final score.
				brokenDoor.SetActive (false);
				foreach (Transform tr in brokenDoor.transform) {
					tr.GetComponent<GUIText> ().text = PlayerSessionData.SESSION_SCORE + string.Empty;
				}
				break;
			default:
				break;
			}
		}
	}
	
	void OnDestroy ()
	{
		GameEvents.DeRegisterEvent (GameEvents.eGameEvents.GameStart, OnGameStart);
		GameEvents.DeRegisterEvent (GameEvents.eGameEvents.GamePause, OnGamePause);
		GameEvents.DeRegisterEvent (GameEvents.eGameEvents.GameOver, OnGameOver);
	}

	/// <summary>
	/// Called from the character's failure animation event. This, not OnGameOver, is what enters
	/// GAME_OVER.
	/// </summary>
	public void OnFailureAnimEnded ()
	{
		ChangeState (MenuState.GAME_OVER);
	}

	public void OnInterstitialClosed ()
	{
		enableGUI = true;
	}

	public void OnInterstitialOpened ()
	{
		// An ad opening mid-run pauses the game before the GUI is disabled.
		if (GameEvents.GetGameState () == GameEvents.eGameEvents.GameStart) {
			GameEvents.TriggerEvent (GameEvents.eGameEvents.GamePause);
		}
		enableGUI = false;
	}


	void OnApplicationPause (bool pauseStatus)
	{
		// Only the move to the background is handled. Nothing here resumes on return; the pause
		// screen's play button does that.
		if (pauseStatus) {
			if (GameEvents.GetGameState () == GameEvents.eGameEvents.GameStart) {
				GameEvents.TriggerEvent (GameEvents.eGameEvents.GamePause);
			}
		}
	}
}
