/*
 * These tests check Play Games sign-in through the menu buttons, and which client
 * PlayGamesPlatform.Activate picks for the editor and for the device. With the network off, the
 * buttons only show a toast. With it on, the first button signs in and then shows its screen, and
 * a later button reuses that sign-in.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PlayGamesTests
{
	[Fact]
	public void LeaderboardAndAchievementsSignInThenShowButNothingWithoutNetwork ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Do ("back", "wait 0.2", "network off");
			string offline = Game.Do ("tap 555 40", "tap 615 40");
			Assert.Contains ("toast No network connection", offline);
			Assert.DoesNotContain ("play games", offline);
			Game.Do ("network on");
			string board = Game.Do ("tap 555 40");
			Assert.Contains ("play games: signed in", board);
			Assert.Contains ("play games: leaderboard LEADERBOARD_ID_PLACEHOLDER shown", board);
			Assert.True (AndroidInterface.Is_Signed_In);
			string achievements = Game.Do ("tap 615 40");
			// Is_Signed_In stays set, so the achievements button shows its screen without signing
			// in again.
			Assert.DoesNotContain ("signed in", achievements);
			Assert.Contains ("play games: achievements shown", achievements);
		});
	}

	[Fact]
	public void TheEditorGetsTheDummyClientWhoseSignInFailsAndTheDeviceTheAndroidClient ()
	{
		Game.Run (() => {
			// The flag starts true, so the assert that follows proves the callback ran and passed
			// false.
			bool signedIn = true;
			Application.isEditor = true;
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate (success => signedIn = success);
			Assert.False (signedIn);
			Assert.Contains ("play games: editor: sign-in is not available", Host.shown);
			Application.isEditor = false;
			// Activate is called again after isEditor changes, so the client is chosen anew.
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate (success => signedIn = success);
			Assert.True (signedIn);
		});
	}
}
