/*
 * The AudioSources on the children of one object, found by name; GamePlaySounds and GamePlayMusic
 * each have their own, as statics are kept per type T. IsMute starts from PlayerDataFile.IsSFXOff,
 * and a muted source plays on without being heard.
 */
using UnityEngine;

public class AudioGroup<T> : MonoBehaviour
{
	protected static Transform sources;
	static bool isMute;

	public static bool IsMute {
		get {
			return isMute;
		}
		set {
			isMute = value;
			foreach (Transform source in sources) {
				source.GetComponent<AudioSource> ().mute = value;
			}
		}
	}

	void Awake ()
	{
		sources = transform;
		IsMute = PlayerDataFile.IsSFXOff;
	}

	protected static AudioSource Source (string name)
	{
		return sources.Find (name).GetComponent<AudioSource> ();
	}

	public static void StopAll ()
	{
		foreach (Transform source in sources) {
			source.GetComponent<AudioSource> ().Stop ();
		}
	}
}
