/*
 * Raises the static TapEvent for each touch that begins, with the touch point in screen pixels
 * (y up, as touches are).
 */
using UnityEngine;

public class InputProcessor : MonoBehaviour
{
	public class TapEventArgs : System.EventArgs
	{
		public Vector2 tapPoint;

		public TapEventArgs (Vector2 tapPoint)
		{
			this.tapPoint = tapPoint;
		}
	}

	public static event System.EventHandler<TapEventArgs> TapEvent;

	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch (i).phase == TouchPhase.Began && TapEvent != null) {
				TapEvent (this, new TapEventArgs (Input.GetTouch (i).position));
			}
		}
	}
}
