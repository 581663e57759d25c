/*
 * Drives the main menu scene, switching between a menu screen and a character store. Update
 * handles the input for each state: the settings bar animation and Escape on the menu, touch
 * scrolling and Escape in the store. OnGUI draws the matching screen each frame, and ChangeState
 * does each state's setup, such as showing the store objects and the current character. The social
 * buttons sign in first when needed, then open the leaderboard or achievements.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{

	public enum State
	{
		NONE,
		MENU,
		STORE}

	;

	public GUISkin menuSkin;
	public GameObject store;
	public GameObject[] characters;
	bool enableGUI;
	bool isSettingsOpen;
	/// <summary>
	/// How much of the settings bar is shown, from 0 to 1. GUIMenu uses it to size the sliding
	/// group.
	/// </summary>
	float settingsBarLength;
	/// <summary>
	/// Lerp speed for touch scrolling. A release drops it to a fifth for a slower glide, and a new
	/// touch or settling restores it to 30.
	/// </summary>
	float step = 30;

	// Menu variables
	State state;
	int currentCharacter;
	Vector2 scrollPosition;
	/// <summary>
	/// The point touch scrolling eases toward. It tracks scrollPosition while no scroll is running.
	/// </summary>
	Vector2 target;
	bool isScrolling;
	float initialTouch;
	float deltaY;

	// Use this for initialization
	void Start ()
	{
		// Starting from NONE makes the ChangeState(MENU) call below a real change, so its setup
		// runs.
		state = State.NONE;
		LeadBolt.DestroyBannerAd ();
		LeadBolt.ShowAppAd();
		if (LoadNotDestructible.notDestructible != null) {
			AndroidInterface.SendView ("Main menu Screen");
			GamePlayMusic.ResumeAll ();
		}
		// Time scale is global, so leaving a paused game for this scene would otherwise keep it
		// frozen.
		Time.timeScale = 1;
		DecideFONT ();
		ChangeState (State.MENU);
	}

	void DecideFONT ()
	{
		GUIStyle Score = menuSkin.FindStyle ("Score");
		GUIStyle Star = menuSkin.FindStyle ("Star");
		GUIStyle CostButton = menuSkin.FindStyle ("Button_WoodenPanel");
		switch (DisplayMetricsUtil.GetResolutionType()) {
			case DisplayMetricsUtil.ResolutionType.ldpi:
				break;
			case DisplayMetricsUtil.ResolutionType.mdpi:
				break;
			case DisplayMetricsUtil.ResolutionType.hdpi:
				break;
			case DisplayMetricsUtil.ResolutionType.xhdpi:
			Score.fontSize = 90;
			Star.fontSize = 60;
			CostButton.fontSize = 34;
			break;
			case DisplayMetricsUtil.ResolutionType.xxhdpi:
			Score.fontSize = 120;
			Star.fontSize = 80;
			CostButton.fontSize = 50;
			break;
		}
		
	}


	
	// Update is called once per frame
	void Update ()
	{
		
		switch (state) {
		case State.MENU:
			UpdateMenu ();
			break;
		case State.STORE:
			UpdateStore ();
			break;
		default:
			break;
		}
	}
	
	void UpdateMenu ()
	{
		if (isSettingsOpen) {
			// At 10 units per second, the bar opens or closes in about 0.1 s and is then clamped
			// to 0 or 1.
			if (settingsBarLength < 1) {
				settingsBarLength += 10f * Time.deltaTime;
			} else {
				settingsBarLength = 1;
			}
		} else {
			if (settingsBarLength > 0) {
				settingsBarLength -= 10f * Time.deltaTime;
			} else {
				settingsBarLength = 0;
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is handled in priority order: close an ad, dismiss the character update
			// notice, then ask to quit if the app is rated, or prompt for a rating otherwise.
			if (LeadBolt.isAdLoaded) {
				LeadBolt.HideAd ();
			} else if (PlayerSessionData.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS) {
				PlayerDataFile.IsFirstTimeAfterUpdate = false;
			} else if (PlayerDataFile.IsAppRated) {
				AndroidInterface.ShowAlertPopUpWithTwoButtons ("Quit ?", "Do you want to exit ?", "Yes", "No", AndroidInterface.CallBacks.OnQuit, AndroidInterface.CallBacks.OnQuitCancel);
			} else {
				AndroidInterface.ShowAlertPopUpWithTwoButtons ("Rate Us", "Provide us rating and Review ! ", "Now", "Later", AndroidInterface.CallBacks.OnRateUs, AndroidInterface.CallBacks.OnLater);
			}
		}
	}
	
	void UpdateStore ()
	{
		if (SystemInfo.deviceType == DeviceType.Handheld) {
			scrollOnTouchY ();
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ChangeState (State.MENU);
		}
	}
	
	void OnGUI ()
	{
		GUI.skin = menuSkin;
		// Controls stay greyed out while an ad is loaded or the update notice is shown.
		GUI.enabled = !LeadBolt.isAdLoaded;
		if (PlayerSessionData.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS) {
			GUI.enabled = false;
		}
		switch (state) {
		case State.MENU:
			GUIMenu ();
			break;
		case State.STORE:
			GUIStore ();
			break;
		default:
			break;
		}

	}
	
	void GUIMenu ()
	{
		GUI.Box (PseudoRect.SetRect (new Rect (0, 0, 800, 480)), string.Empty, "BG_Menu");
		if (GUI.Button (PseudoRect.SetRect (new Rect (10, 20, 206, 94)), string.Empty, "Button_moreapps")) {
			LeadBolt.ShowAppWall ();
			isSettingsOpen = false;
		}
		if (GUI.Button (PseudoRect.SetRect (new Rect (30, 100, 206, 94)), string.Empty, "Button_moregames")) {
			AndroidInterface.SetLoadingBar (true);
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
			isSettingsOpen = false;

		}
		GUI.Label (PseudoRect.SetRect (new Rect (630, 180, 160, 180)), PlayerSessionData.HIGH_SCORE + string.Empty, "Score");
		if (GUI.Button (PseudoRect.SetRect (new Rect (580, 320, 208, 206)), string.Empty, "Pause_Play")) {
				AndroidInterface.SetLoadingBar (true);
			Application.LoadLevel (1);
			isSettingsOpen = false;
		}
		
		
		// The bar grows leftward from x 730. At 0 it is zero wide, at 0.5 it spans 550 to 730, and
		// at 1 it spans 370 to 730.
		GUI.BeginGroup (PseudoRect.SetRect (new Rect (730 - 360 * settingsBarLength, -40, 360 * settingsBarLength, 480)));
		// FB 
		GUI.Box (PseudoRect.SetRect (new Rect (5, 20, 115, 145)), string.Empty, "Button_FB");
		// Each icon is a box with an invisible button laid over it.
		if (GUI.Button (PseudoRect.SetRect (new Rect (35, 60, 50, 50)), string.Empty, GUIStyle.none)) {
			AndroidInterface.SetLoadingBar (true);
			if (AndroidInterface.checkPackageAppIsPresent ("com.facebook.katana"))
				Application.OpenURL ("fb://profile/000000000000000");
			else
				Application.OpenURL ("https://m.facebook.com/ExampleGamesPage");
		}
		if (!GamePlaySounds.IsMute) {
			GUI.Box (PseudoRect.SetRect (new Rect (90, 20, 90, 120)), string.Empty, "Pause_Sound_On");
			if (GUI.Button (PseudoRect.SetRect (new Rect (100, 60, 50, 50)), string.Empty, GUIStyle.none)) {
				PlayerDataFile.IsSFXOff = true;
			}
		} else {
			GUI.Box (PseudoRect.SetRect (new Rect (90, 20, 90, 120)), string.Empty, "Pause_Sound_Off");
			if (GUI.Button (PseudoRect.SetRect (new Rect (100, 60, 50, 50)), string.Empty, GUIStyle.none)) {
				PlayerDataFile.IsSFXOff = false;
			}
		}

		GUI.Box (PseudoRect.SetRect (new Rect (140, 33, 90, 118)), string.Empty, "Button_lb");
		if (GUI.Button (PseudoRect.SetRect (new Rect (165, 60, 50, 50)), string.Empty, GUIStyle.none)) {
			// With no sign-in yet, authentication runs first, and the leaderboard opens only in
			// its success callback. A failed sign-in leaves Is_Signed_In false.
			if (AndroidInterface.IsNetworkAvailable (true)) {
				if (!AndroidInterface.Is_Signed_In) {
					Social.localUser.Authenticate ((bool success) => {
						AndroidInterface.Is_Signed_In = success;
						if (success) {
							AndroidInterface.SetLoadingBar (true);
							((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI ("LEADERBOARD_ID_PLACEHOLDER");
						}
					});
				} else {
					AndroidInterface.SetLoadingBar (true);
					((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI ("LEADERBOARD_ID_PLACEHOLDER");
				}
			}
		}
		GUI.Box (PseudoRect.SetRect (new Rect (200, 35, 95, 114)), string.Empty, "Button_ach");
		if (GUI.Button (PseudoRect.SetRect (new Rect (225, 60, 50, 50)), string.Empty, GUIStyle.none)) {
			if (AndroidInterface.IsNetworkAvailable (true)) {
				if (!AndroidInterface.Is_Signed_In) {
					Social.localUser.Authenticate ((bool success) => {
						AndroidInterface.Is_Signed_In = success;
						if (success) {
							AndroidInterface.SetLoadingBar (true);
							Social.ShowAchievementsUI ();
						}
					});
				} else {
					AndroidInterface.SetLoadingBar (true);
					Social.ShowAchievementsUI ();
				}
			}
		}
		
		GUI.Box (PseudoRect.SetRect (new Rect (260, 40, 90, 105)), string.Empty, "Button_Hanger");
		if (GUI.Button (PseudoRect.SetRect (new Rect (285, 60, 55, 50)), string.Empty, GUIStyle.none)) {
			ChangeState (State.STORE);
		}
		GUI.EndGroup ();
		if (GUI.Button (PseudoRect.SetRect (new Rect (680, -10, 130, 130)), string.Empty, "Button_settings")) {
			isSettingsOpen = !isSettingsOpen;
		}

		// The GUI is re-enabled just for the notice box so it isn't drawn greyed. Escape in
		// UpdateMenu clears the flag.
		if (PlayerSessionData.IS_FIRST_TIME_AFTER_UPDATE_CHARACTERS) {
			GUI.enabled = true;
			GUI.Box (PseudoRect.SetRect (new Rect (144, 86.5f, 512, 307)), string.Empty, "BG_Update_Characters");
		}

	}

	void GUIStore ()
	{
		GUI.Label (PseudoRect.SetRect (600, -50, 256, 256), PlayerSessionData.TOTAL_STARS + string.Empty, "Star");

		scrollPosition = GUI.BeginScrollView (PseudoRect.SetRect (20, 0, 512, 480), scrollPosition, PseudoRect.SetRect (20, 0, 480, 640), GUIStyle.none, GUIStyle.none);
		// While no touch scroll is running, target follows the position, so the next drag starts
		// from where the view is.
		if (!isScrolling) {
			target = scrollPosition;
		}
		for (int i=0; i<characters.Length; i++) {
			// Rows sit 100 apart but are 130 tall, so neighbouring panels overlap.
			if (GUI.Button (PseudoRect.SetRect (0, i * 100, 512, 130), CharacterChanger.GetPlayerName (i), "Button_WoodenPanel")) {
				SelectCharacter (i);
			}
			if (!StoreManager.IsPlayerBought (i)) {
				GUI.Label (PseudoRect.SetRect (0, i * 100, 128, 124), string.Empty, "Rate");
			}
		}

		GUI.EndScrollView ();
		// This thin second view shares scrollPosition with the list, so both move together.
		scrollPosition = GUI.BeginScrollView (PseudoRect.SetRect (10, 0, 10, 480), scrollPosition, PseudoRect.SetRect (0, 0, -10, 640));
		
		GUI.EndScrollView ();

		// The select button shows for any viewed character other than the session's selected one,
		// and passes that character to StoreManager.BuyCharacter.
		if (currentCharacter != PlayerSessionData.SelectedPlayer) {
			if (GUI.Button (PseudoRect.SetRect (470, 350, 330, 80), string.Empty, "Button_Select")) {
				StoreManager.BuyCharacter (currentCharacter);
			}
		} else {
			GUI.Label (PseudoRect.SetRect (470, 350, 330, 80), string.Empty, "Button_Selected");
		}
	}
	
	void ChangeState (State state)
	{
		if (this.state != state) {
			this.state = state;
			switch (state) {
			case State.MENU:
				store.SetActive (false);
				// Entering the menu opens settings with the bar at 0, so the bar slides out over
				// the next frames.
				isSettingsOpen = true;
				settingsBarLength = 0;
				break;
			case State.STORE:
				store.SetActive (true);
				// Opening the store previews the saved selection.
				SelectCharacter (PlayerDataFile.SelectedPlayer);
				break;
			default:
				break;
			}
		}
	}
	
	void scrollOnTouchY ()
	{
		if (isScrolling) {
			// Eases toward target each frame. At 60 fps, a step of 30 moves half the gap per frame
			// and a step of 6 moves a tenth.
			scrollPosition = Vector2.Lerp (scrollPosition, target, step * Time.deltaTime);
		}
		// Once all fingers are lifted and the view is within 10 of target, scrolling settles and
		// step is reset.
		if (Input.touchCount <= 0 && scrollPosition.y <= target.y + 10 && scrollPosition.y >= target.y - 10) {
			step = 30;
			target.y = scrollPosition.y;
			isScrolling = false;
		}
		if (Input.touchCount > 0) {
			float touchY = Input.GetTouch (0).position.y;
			float touchX = Input.GetTouch (0).position.x;
			// Only touches inside the list area steer scrolling. Outside it, initialTouch just
			// follows the finger, so entering the area doesn't cause a jump.
			if (touchY > PseudoRect.SetPointAtYAxis (90) && touchY < PseudoRect.SetPointAtYAxis (615) && touchX > PseudoRect.SetPointAtXAxis (23) && touchX < PseudoRect.SetPointAtXAxis (460)) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						target.Set (scrollPosition.x, scrollPosition.y);
						deltaY = 0;
					initialTouch = touchY;
					step = 30;
				} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
						// A release flings the target five times the last move further. For
						// example, a last deltaY of 4 lowers target.y by 20.
						target.Set (scrollPosition.x, target.y - deltaY * 5f);
					step /= 5f;
					initialTouch = touchY;
				} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						// deltaY is the finger's travel since the last frame, and the target moves
						// by the opposite amount.
						deltaY = initialTouch - touchY;
						target.Set (scrollPosition.x, target.y - deltaY);
					initialTouch = touchY;
					step = 30;
					isScrolling = true;
				}
			} else {
				initialTouch = touchY;
			}
							
		}
		
	}
	
	void SelectCharacter (int i)
	{
		currentCharacter = i;
		// All characters are hidden and only the one at index i is shown. An index outside the
		// array shows none.
		for (int z=0; z<characters.Length; z++) {
			characters [z].SetActive (false);
			if (i == z)
				characters [i].SetActive (true);
		}
	}
	
}
