// Stand-in for the Google Play Games plugin's platform: Social.Active after Activate, passing
// sign-in and the leaderboard and achievements screens on to the client for this platform.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		IPlayGamesClient client;

		PlayGamesPlatform (IPlayGamesClient client)
		{
			this.client = client;
		}

		public static PlayGamesPlatform Activate ()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform (PlayGamesClientFactory.GetPlatformPlayGamesClient ());
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate (Action<bool> callback)
		{
			client.Authenticate (callback);
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			client.ShowLeaderboardUI (leaderboardId);
		}

		public void ShowAchievementsUI ()
		{
			client.ShowAchievementsUI ();
		}
	}
}
