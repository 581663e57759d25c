/*
 * The game's side of its Android activity. On Android the static calls go to the activity (from
 * com.unity3d.player.UnityPlayer.currentActivity); elsewhere they do nothing and the network counts
 * as absent. The choice made in a dialog comes back to this object as the callback's name. Awake
 * also activates the Google Play Games platform, which Social.Active then is.
 */
using UnityEngine;

public class AndroidInterface : MonoBehaviour
{
	public enum CallBacks
	{
		OnQuit,
		OnQuitCancel,
		OnRateUs,
		OnLater
	}

	public static AndroidJavaObject Activity = null;
	public static bool Is_Signed_In = false;
	static string receiverName;

	void Awake ()
	{
		receiverName = gameObject.name;
		GooglePlayGames.PlayGamesPlatform.Activate ();
	}

	public static void InitActivity ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

	static T CallActivity<T> (string methodName, params object[] args)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return default (T);
		}
		if (Activity == null) {
			InitActivity ();
		}
		return Activity.Call<T> (methodName, args);
	}

	public static void SetLoadingBar (bool show)
	{
		CallActivity<object> ("setLoadingBar", show);
	}

	public static void SendView (string screenName)
	{
		CallActivity<object> ("sendView", screenName);
	}

	public static bool IsNetworkAvailable (bool showPopUp)
	{
		return CallActivity<bool> ("isNetworkAvailable", showPopUp);
	}

	public static void ShowAlertPopUpWithTwoButtons (string title, string message, string button1, string button2, CallBacks callBack1, CallBacks callBack2)
	{
		CallActivity<object> ("showAlertPopUpWithTwoButtons", title, message, button1, button2, callBack1.ToString (), callBack2.ToString (), receiverName);
	}

	public static bool checkPackageAppIsPresent (string packageName)
	{
		return CallActivity<bool> ("checkPackageAppIsPresent", packageName);
	}

	public static void ShowPopUp (string message)
	{
		CallActivity<object> ("showPopUp", message);
	}

	public void OnQuit (string message)
	{
		Application.Quit ();
	}

	public void OnQuitCancel (string message)
	{
	}

	public void OnRateUs (string message)
	{
		Application.OpenURL ("market://details?id=com.examplegames.runner");
		PlayerDataFile.IsAppRated = true;
	}

	public void OnLater (string message)
	{
	}
}
