// Stand-in for the Google Play Games plugin's logger: prints what the games service shows.
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
	public class Logger
	{
		public static void d (string message)
		{
			Host.Show ("play games: " + message);
		}
	}
}
