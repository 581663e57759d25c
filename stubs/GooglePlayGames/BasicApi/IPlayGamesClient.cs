// Stand-in for the Google Play Games plugin's client interface: the calls PlayGamesPlatform makes.
using System;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate (Action<bool> callback);

		void ShowLeaderboardUI (string leaderboardId);

		void ShowAchievementsUI ();
	}
}
