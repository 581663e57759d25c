/*
 * Keeps one static delegate slot per game state and remembers the last state triggered, which
 * other scripts poll through GetGameState. ResetEvents rebuilds the table with an empty slot for
 * every enum value, dropping all handlers registered so far. RegisterEvent only adds to existing
 * slots, so it must come after the static constructor or the latest reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEvents
{
		/// <summary>
		/// ResetEvents does not touch this; before the first trigger it holds the enum default,
		/// GameStart.
		/// </summary>
		private static eGameEvents s_GameState;
		private static Dictionary<eGameEvents,EventHandler > s_EventsDictionary;

	static GameEvents ()
		{
				ResetEvents ();
		}

	public enum eGameEvents
		{
				GameStart,
				GamePause,
				GameOver
		}

		public delegate void EventHandler ();

		public static void RegisterEvent (eGameEvents ev, EventHandler method)
		{
				if (s_EventsDictionary.ContainsKey (ev)) {
						s_EventsDictionary [ev] +=  method;
				} else {
						Debug.Log (ev + "is not registered as it is not declared in eGameEvents Enum");
				}
		}

		public static void DeRegisterEvent (eGameEvents ev, EventHandler method)
		{
				if (s_EventsDictionary.ContainsKey (ev) && (s_EventsDictionary [ev] != null))
						s_EventsDictionary [ev] -= method;
		}

		public static void TriggerEvent (eGameEvents ev)
		{
				if (s_EventsDictionary.ContainsKey (ev)) {
						if (s_EventsDictionary [ev] != null) {
								s_EventsDictionary [ev] ();
						}

						// The state is recorded even when no handler is registered, so code that
						// polls GetGameState still sees the change.
						s_GameState = ev;
				}
		}

		public static eGameEvents GetGameState ()
		{
				return s_GameState;
		}

		public static void ResetEvents ()
		{
				s_EventsDictionary = new Dictionary<eGameEvents,EventHandler> ();
				foreach (eGameEvents ev in System.Enum.GetValues (typeof(eGameEvents))) {
						s_EventsDictionary.Add (ev, null);
				}
		}
}
