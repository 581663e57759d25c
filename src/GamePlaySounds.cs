/*
 * The sound effects: AudioSources on this object's children named "Smash", "Success" and "Failure".
 */
using UnityEngine;

public class GamePlaySounds : AudioGroup<GamePlaySounds>
{
	public static void play (string name)
	{
		Source (name).Play ();
	}
}
