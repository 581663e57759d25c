// Stand-in for the Google Play Games plugin's Android client: the player signs in, and the leaderboard
// and achievements screens are printed instead of shown.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
		public void Authenticate (Action<bool> callback)
		{
			Logger.d ("signed in");
			callback (true);
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			Logger.d ("leaderboard " + leaderboardId + " shown");
		}

		public void ShowAchievementsUI ()
		{
			Logger.d ("achievements shown");
		}
	}
}
