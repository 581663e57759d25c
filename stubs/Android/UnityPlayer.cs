// Stand-in for the Android side of the Unity player (Java class com.unity3d.player.UnityPlayer): the
// current activity, and messages into the engine, which arrive on the next frame as on a device.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity ();

		public static void UnitySendMessage (string gameObjectName, string methodName, string message)
		{
			Host.Post (() => {
				GameObject receiver = GameObject.Find (gameObjectName);
				if (receiver != null) {
					receiver.SendMessage (methodName, message);
				}
			});
		}
	}
}
