// Stand-in for the LeadBolt ad network's Android wrapper (Java class com.unity.wrapper.LeadBoltUnity).
// No ad is fetched: it prints what it would show or hide and answers the LeadBolt object with the
// wrapper's callbacks through UnitySendMessage.
using UnityEngine;
using com.unity3d.player;

namespace com.unity.wrapper
{
	public class LeadBoltUnity
	{
		/// <summary>The object that holds the LeadBolt script, which the wrapper answers by name.</summary>
		const string Receiver = "LeadBolt";

		public LeadBoltUnity (UnityPlayerActivity activity)
		{
		}

		public void loadAd (string adId, bool show)
		{
			if (show) {
				Host.Show ("ad interstitial " + adId + " shown");
				UnityPlayer.UnitySendMessage (Receiver, "OnLeadBoltAdLoaded", adId);
			} else {
				UnityPlayer.UnitySendMessage (Receiver, "OnLeadBoltAdCached", adId);
			}
		}

		public void loadAd1 (string adId, bool show)
		{
			if (show) {
				Host.Show ("ad banner " + adId + " shown");
			}
		}

		public void destroyAd ()
		{
			Host.Show ("ad interstitial closed");
		}

		public void destroyAd1 ()
		{
			Host.Show ("ad banner hidden");
		}

		public void loadAppWallAd (string adId)
		{
			Host.Show ("ad app wall " + adId + " shown");
			UnityPlayer.UnitySendMessage (Receiver, "OnLeadBoltAdLoaded", adId);
		}

		public void destroyAppWallAd ()
		{
			Host.Show ("ad app wall closed");
		}
	}
}
