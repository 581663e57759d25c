/*
 * The music: AudioSources on this object's children, such as "Background Music".
 */
using UnityEngine;

public class GamePlayMusic : AudioGroup<GamePlayMusic>
{
	public static void stop (string name)
	{
		Source (name).Stop ();
	}

	public static void ResumeAll ()
	{
		foreach (Transform track in sources) {
			track.GetComponent<AudioSource> ().Play ();
		}
	}
}
