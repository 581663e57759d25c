/*
 * On the Character. Meeting an obstacle (layer 10) smashes it when the tap hit it (hitSuccessful) or
 * in power-up mode, and otherwise ends the run and saves the high score and stars. A star (Star_*)
 * adds to the session's stars. What is smashed or picked up is turned off until the pool takes it
 * back.
 */
using UnityEngine;

public class ObstacleBoom : MonoBehaviour
{
	public static float CurrentPowerUpProgress = 0;
	public static bool hitSuccessful = false;
	Animator animator;

	void Awake ()
	{
		ObstacleGeneration.ObstacleResetEvent += ObstacleGeneration_ObstacleResetEvent;
	}

	void Start ()
	{
		CurrentPowerUpProgress = 0;
		hitSuccessful = false;
		animator = GameObject.Find (CharacterChanger.GetSelectedPlayerName ()).GetComponent<Animator> ();
	}

	void ObstacleGeneration_ObstacleResetEvent (object sender, ObstacleGeneration.ObstacleResetEventArgs e)
	{
		e.obstacle.gameObject.SetActive (true);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name.StartsWith ("Star_")) {
			PlayerSessionData.SESSION_STARS++;
			other.gameObject.SetActive (false);
		} else if (other.gameObject.layer == 10) {
			if (hitSuccessful || PlayerMovement.IsPowerUpModeActivated) {
				other.gameObject.SetActive (false);
				PlayerSessionData.SESSION_SCORE++;
				if (!PlayerMovement.IsPowerUpModeActivated && CurrentPowerUpProgress < 10) {
					CurrentPowerUpProgress++;
				}
				PlayerMovement.IsPowerUpModeActivated = false;
				hitSuccessful = false;
				Camera.main.GetComponent<CameraMovement> ().ShakeCameraRotation (2, 40, 2);
				animator.SetTrigger ("SuccessAnimTrigger");
			} else {
				GameEvents.TriggerEvent (GameEvents.eGameEvents.GameOver);
				PlayerDataFile.HighScore = PlayerSessionData.SESSION_SCORE;
				PlayerDataFile.Stars += PlayerSessionData.SESSION_STARS;
				animator.SetTrigger ("FailureAnimTrigger");
			}
		}
	}

	void OnDestroy ()
	{
		ObstacleGeneration.ObstacleResetEvent -= ObstacleGeneration_ObstacleResetEvent;
	}
}
