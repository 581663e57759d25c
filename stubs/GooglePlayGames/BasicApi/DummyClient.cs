// Stand-in for the Google Play Games plugin's editor client: sign-in always fails, and each call only
// prints what it was asked.
using System;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi
{
	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate (Action<bool> callback)
		{
			Logger.d ("editor: sign-in is not available");
			callback (false);
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			Logger.d ("editor: no leaderboard " + leaderboardId);
		}

		public void ShowAchievementsUI ()
		{
			Logger.d ("editor: no achievements");
		}
	}
}
