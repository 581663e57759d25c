// Stand-in for the game's Android activity: the methods AndroidInterface calls. It prints what the
// device would show, answers network and installed apps from settings the host can change, and keeps
// a dialog open until the host answers it with one of its button labels.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayerActivity
	{
		public static bool networkAvailable = true;
		public static List<string> installedPackages = new List<string> ();
		static Dictionary<string, string> dialogButtons = new Dictionary<string, string> ();
		static string dialogReceiver;

		public void setLoadingBar (bool show)
		{
			Host.Show ("loading bar " + (show ? "on" : "off"));
		}

		public void sendView (string screenName)
		{
			Host.Show ("view " + screenName);
		}

		public bool isNetworkAvailable (bool showPopUp)
		{
			if (!networkAvailable && showPopUp) {
				this.showPopUp ("No network connection");
			}
			return networkAvailable;
		}

		public bool checkPackageAppIsPresent (string packageName)
		{
			return installedPackages.Contains (packageName);
		}

		public void showPopUp (string message)
		{
			Host.Show ("toast " + message);
		}

		public void showAlertPopUpWithTwoButtons (string title, string message, string button1, string button2, string callBack1, string callBack2, string receiver)
		{
			dialogButtons = new Dictionary<string, string> { { button1, callBack1 }, { button2, callBack2 } };
			dialogReceiver = receiver;
			Host.Show ("dialog " + title + " | " + message + " | [" + button1 + "] [" + button2 + "]");
		}

		/// <summary>The user presses the dialog's button with this label; false when no such button shows.</summary>
		public static bool Answer (string label)
		{
			string callBack;
			if (!dialogButtons.TryGetValue (label, out callBack)) {
				return false;
			}
			dialogButtons.Clear ();
			UnityPlayer.UnitySendMessage (dialogReceiver, callBack, string.Empty);
			return true;
		}
	}
}
