/*
 * Plays the music, the AudioSources on this object's children ("Background Music"). IsMute starts
 * from PlayerDataFile.IsSFXOff; muted music plays on without being heard.
 */
using UnityEngine;

public class GamePlayMusic : MonoBehaviour
{
	static Transform music;
	static bool isMute;

	public static bool IsMute {
		get {
			return isMute;
		}
		set {
			isMute = value;
			foreach (Transform track in music) {
				track.GetComponent<AudioSource> ().mute = value;
			}
		}
	}

	void Awake ()
	{
		music = transform;
		IsMute = PlayerDataFile.IsSFXOff;
	}

	public static void stop (string name)
	{
		music.Find (name).GetComponent<AudioSource> ().Stop ();
	}

	public static void StopAll ()
	{
		foreach (Transform track in music) {
			track.GetComponent<AudioSource> ().Stop ();
		}
	}

	public static void ResumeAll ()
	{
		foreach (Transform track in music) {
			track.GetComponent<AudioSource> ().Play ();
		}
	}
}
