/*
 * These tests check Item's buy and consume rules on their own, and two calls made into a running
 * game. One is WorldGeneration.ChangeEnvironment, which swaps road sets. The other is
 * CameraMovement.ShakeCameraPosition, which tilts the camera and brings it back level.
 */
using UnityEngine;
using Xunit;

public class PublicCallsTests
{
	[Fact]
	public void AnItemIsCappedAtItsLimitUnlessConsumableAndOnlyConsumablesAreConsumed ()
	{
		Item character = new Item (0, 1, false, StoreManager.Currency.STAR);
		// A non-consumable Item succeeds on its first Buy only and refuses Consume, so State stays
		// at 1.
		Assert.True (character.Buy ());
		Assert.False (character.Buy ());
		Assert.False (character.Consume ());
		Assert.Equal (1, character.State);

		Item powerUp = new Item (0, 1, true, StoreManager.Currency.STAR);
		// A consumable accepts two Buys and then two Consumes. A third Consume fails at State 0.
		Assert.True (powerUp.Buy ());
		Assert.True (powerUp.Buy ());
		Assert.True (powerUp.Consume ());
		Assert.True (powerUp.Consume ());
		Assert.False (powerUp.Consume ());
		Assert.Equal (0, powerUp.State);
	}

	[Fact]
	public void ChangeEnvironmentSwapsInTheOtherRoadSetAtTheNextSwitches ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			Transform first = GameObject.Find ("RoadsPool/Environment2/FirstRoad").transform;
			Transform second = GameObject.Find ("RoadsPool/Environment2/SecondRoad").transform;
			// The new road set is not attached at once. Each road is swapped in when the run
			// reaches its next switch, first the second road and then the first.
			GameObject.Find ("Generator").GetComponent<WorldGeneration> ().ChangeEnvironment ("Environment2", null);
			Game.PlayWellUntil (() => second.parent == WorldGeneration.CurrentEnvironment.secondRoadStartPoint);
			// The road it replaced has gone back under Environment1 in the pool.
			Assert.NotNull (GameObject.Find ("RoadsPool/Environment1/SecondRoad"));
			Game.PlayWellUntil (() => first.parent == WorldGeneration.CurrentEnvironment.firstRoadStartPoint);
			// The run is still going after both swaps.
			Assert.Equal (GameEvents.eGameEvents.GameStart, GameEvents.GetGameState ());
			Assert.NotNull (GameObject.Find ("RoadsPool/Environment1/FirstRoad"));
		});
	}

	[Fact]
	public void TheCameraShakesAndComesBackToLevel ()
	{
		Game.Run (() => {
			Game.Start ();
			Game.Play ();
			CameraMovement camera = Camera.main.GetComponent<CameraMovement> ();
			camera.ShakeCameraPosition (2, 40, 2);
			// After 0.04 the camera is tilted. After 0.5 it is back at zero.
			Game.Do ("wait 0.04");
			Assert.NotEqual (0, camera.transform.eulerAngles.z);
			Game.Do ("wait 0.5");
			Assert.Equal (0, camera.transform.eulerAngles.z);
		});
	}
}
