/*
 * Plays the sound effects, the AudioSources on this object's children named "Smash", "Success" and
 * "Failure". IsMute starts from PlayerDataFile.IsSFXOff; a muted source plays without being heard.
 */
using UnityEngine;

public class GamePlaySounds : MonoBehaviour
{
	static Transform sounds;
	static bool isMute;

	public static bool IsMute {
		get {
			return isMute;
		}
		set {
			isMute = value;
			foreach (Transform sound in sounds) {
				sound.GetComponent<AudioSource> ().mute = value;
			}
		}
	}

	void Awake ()
	{
		sounds = transform;
		IsMute = PlayerDataFile.IsSFXOff;
	}

	public static void play (string name)
	{
		sounds.Find (name).GetComponent<AudioSource> ().Play ();
	}

	public static void StopAll ()
	{
		foreach (Transform sound in sounds) {
			sound.GetComponent<AudioSource> ().Stop ();
		}
	}
}
