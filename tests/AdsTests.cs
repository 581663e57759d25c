/*
 * These tests check how ads appear as the game is played: a banner at game start on hdpi screens
 * and larger, an interstitial on the third start that holds the game in pause until back is
 * pressed, the app wall opened from the menu, no ad at all without network, and the mapping of
 * screen dpi to a density bucket. Each game test runs in a fresh program through Game.Run, so
 * counters and saved data start anew.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
	static string FailAndReplay ()
	{
		// Until fails the test if game over hasn't come within 10 game seconds.
		Game.Until (() => GameEvents.GetGameState () == GameEvents.eGameEvents.GameOver);
		return Game.Do ("wait 0.6", "tap 700 420", "wait 0.1");
	}

	[Fact]
	public void EveryThirdGameStartShowsAnInterstitialThatPausesTheGameUntilBackClosesIt ()
	{
		Game.Run (() => {
			Game.Start ();
			Assert.Contains ("ad banner LEADBOLT_BANNER_HDPI_ID shown", Game.Play ());
			// The second start shows no interstitial and loads none; only the third start does.
			Assert.DoesNotContain ("ad interstitial", FailAndReplay ());
			Assert.False (LeadBolt.isAdLoaded);
			string third = FailAndReplay ();
			Assert.Contains ("ad interstitial LEADBOLT_APP_AD_ID shown", third);
			Assert.True (LeadBolt.isAdLoaded);
			Assert.Equal (GameEvents.eGameEvents.GamePause, GameEvents.GetGameState ());
			// While the interstitial is up, this tap leaves the game paused.
			Game.Do ("tap 420 200");
			Assert.Equal (GameEvents.eGameEvents.GamePause, GameEvents.GetGameState ());

			Assert.Contains ("ad interstitial closed", Game.Do ("back"));
			Assert.False (LeadBolt.isAdLoaded);
			// Once back has closed the ad, the same tap starts the game.
			Game.Do ("tap 420 200");
			Assert.Equal (GameEvents.eGameEvents.GameStart, GameEvents.GetGameState ());
		});
	}

	[Fact]
	public void MoreAppsShowsTheAppWallWhichBackClosesAndWithoutNetworkNoAdIsAsked ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Do ("back", "wait 0.2");
			Assert.Contains ("ad app wall LEADBOLT_APP_WALL_ID shown", Game.Do ("tap 100 60"));
			Assert.True (LeadBolt.isAdLoaded);
			string closed = Game.Do ("back");
			Assert.Contains ("ad app wall closed", closed);
			Assert.DoesNotContain ("dialog", closed);

			Game.Do ("network off");
			string offline = Game.Do ("tap 100 60");
			Assert.Contains ("toast No network connection", offline);
			// The toast replaces the ad request, so no line starting with "ad " is shown.
			Assert.DoesNotContain ("ad ", offline);
			// Starting a game offline asks for no banner either, and nothing ends up cached.
			Assert.DoesNotContain ("ad ", Game.Do ("tap 680 400", "wait 0.1"));
			Assert.False (LeadBolt.isAdCached);
		});
	}

	[Theory]
	[InlineData (120, DisplayMetricsUtil.ResolutionType.ldpi)]
	[InlineData (160, DisplayMetricsUtil.ResolutionType.mdpi)]
	[InlineData (213, DisplayMetricsUtil.ResolutionType.hdpi)]
	[InlineData (320, DisplayMetricsUtil.ResolutionType.xhdpi)]
	[InlineData (480, DisplayMetricsUtil.ResolutionType.xxhdpi)]
	public void TheScreenFallsInAndroidsNearestDensityBucket (float dpi, DisplayMetricsUtil.ResolutionType type)
	{
		// For example, 213 dpi gives hdpi and 480 dpi gives xxhdpi.
		Screen.dpi = dpi;
		Assert.Equal (type, DisplayMetricsUtil.GetResolutionType ());
	}

	[Fact]
	public void OnlyHdpiScreensAndLargerGetTheBanner ()
	{
		Game.Run (() => {
			Game.Start ();
			// The dpi is changed after boot, so the banner check happens when play begins.
			Screen.dpi = 160;
			Assert.DoesNotContain ("ad banner", Game.Play ());
			Game.Do ("back", "tap 600 200");
			Assert.Contains ("ad interstitial closed", Game.Do ("back"));
			Screen.dpi = 480;
			Assert.Contains ("ad banner LEADBOLT_BANNER_XHDPI_ID shown", Game.Do ("tap 680 400", "wait 0.02"));
		});
	}
}
