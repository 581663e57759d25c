/*
 * Drives the runner forward while the game state is GameStart, turns taps into one of three attack
 * animations plus a hit check against the obstacle ahead, and eases the camera toward the player
 * once the game is over. Speed lives in static fields so other scripts can change it through
 * CurrentSpeed and IsPowerUpModeActivated. The power-up setter overrides the moving speed with 150
 * and restores CurrentSpeed when switched off.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	/// <summary>
	/// Speed actually applied in Update; it matches currentSpeed except while power-up mode holds
	/// it at 150.
	/// </summary>
	static float characterSpeed;
	public static float laneOffset;
	public float camSmoothness;
	public float leftXToHit;
	public float rigthXToHit;
	float tapTime = 0.5f;
	Animator animator;
	public static bool isTapped = false;
	static bool isPowerUpModeActivated = false;
	static float currentSpeed;
	public GameObject superEffect;
	public static Transform character;

	public static float CurrentSpeed {
		get {
			return currentSpeed;
		}
		set {
			currentSpeed = value;
			// Setting a speed during power-up mode also replaces the 150 override until the mode
			// is toggled again.
			characterSpeed = value;
		}
	}

	public static bool IsPowerUpModeActivated {
		get {
			return isPowerUpModeActivated;
		}
		set {
			isPowerUpModeActivated = value;
			if (value == false) {
				characterSpeed = CurrentSpeed;
				// Goes through the static character transform, so this setter needs character
				// assigned; Start sets it before its own call.
				character.GetComponent<PlayerMovement> ().superEffect.SetActive (false);
			} else {
				characterSpeed = 150;
				character.GetComponent<PlayerMovement> ().superEffect.SetActive (true);
			}
		}
	}

	public enum LANE
	{
		RIGHT,
		MID,
		LEFT
	}

	// Use this for initialization
	void Start ()
	{
		character = transform;
		isTapped = false;
		IsPowerUpModeActivated = false;
		animator = GameObject.Find (CharacterChanger.GetSelectedPlayerName ()).GetComponent<Animator> ();
		tapTime = 0.5f;
		laneOffset = 4;
		characterSpeed = 100;
		currentSpeed = 100;
	}

	void Awake ()
	{
		// Clears every GameEvents handler, so each load of this object starts from an empty event
		// table.
		GameEvents.ResetEvents ();
		InputProcessor.TapEvent += InputProcessor_TapEvent;
	}

	void InputProcessor_TapEvent (object sender, InputProcessor.TapEventArgs e)
	{
		if (!LeadBolt.isAdLoaded) {
			if (GameEvents.GetGameState () == GameEvents.eGameEvents.GameStart) {
				if (!IsPowerUpModeActivated) {
					// Taps count only below the y value PseudoRect gives for 400, and isTapped
					// blocks further taps until Update's 0.5 s timer clears it.
					if (e.tapPoint.y < PseudoRect.SetPointAtYAxis (400)) {
						if (!isTapped) {
							isTapped = true;
							int rand = Random.Range (0, 3);
							if (rand == 0) {
								animator.SetTrigger ("HitAnimTrigger");
							} else if (rand == 1) {
								animator.SetTrigger ("Hit2AnimTrigger");
							} else {
								animator.SetTrigger ("Hit3AnimTrigger");
							}

							RaycastHit hit;
							Ray ray = new Ray (new Vector3 (transform.position.x, transform.position.y + 0.2f, transform.position.z), transform.forward);
							// The ray starts 0.2 above the player's position, looks 100 units
							// forward and only sees layer 10. A hit counts when the player's z
							// lies strictly between hit z minus leftXToHit and hit z minus
							// rigthXToHit. For example, an obstacle at z 50 with values 20 and 5
							// gives a window of 30 to 45.
							if (Physics.Raycast (ray, out hit, 100f, 1 << 10)) {
								if (transform.position.z > hit.transform.position.z - leftXToHit) {
									if (transform.position.z < hit.transform.position.z - rigthXToHit) {
										ObstacleBoom.hitSuccessful = true;
									}
								}
							}
						}
					}
				}
			}
		}
	}

	void Update ()
	{
		switch (GameEvents.GetGameState ()) {
		case GameEvents.eGameEvents.GameStart:
			transform.Translate (0, 0, characterSpeed * Time.deltaTime);
			if (isTapped) {
				// Counts down the tap cooldown with frame time, then re-enables taps and restores
				// the full 0.5 s.
				if (tapTime > 0) {
					tapTime -= Time.deltaTime;
				} else {
					isTapped = false;
					tapTime = 0.5f;
				}
			}
			break;
		case GameEvents.eGameEvents.GameOver:
			{
				Vector3 pos = Camera.main.transform.position;
				// Lerping by camSmoothness times frame time moves the camera's z part of the way
				// to the player's z each frame, keeping x and y.
				Camera.main.transform.position = Vector3.Lerp (pos,
					new Vector3 (pos.x, pos.y, transform.position.z), camSmoothness * Time.deltaTime);
			}
			break;
		}
	}

	void OnDestroy ()
	{
		// The tap event is static, so this unsubscribes to stop calls reaching a destroyed object.
		InputProcessor.TapEvent -= InputProcessor_TapEvent;
	}
}
