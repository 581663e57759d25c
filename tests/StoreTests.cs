/*
 * This test walks the store screen with 250 stars. It scrolls the list by dragging, previews a
 * character and buys it. It reselects an owned one for free and is refused when stars are short.
 * Last, it checks the selected model in a new run.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void TheStoreSellsForStarsReselectsOwnedOnesFreeAndRefusesWhenStarsAreShort ()
	{
		Game.Run (() => {
			Game.Start ();
			PlayerDataFile.Stars = 250;
			Game.Do ("back", "wait 0.2");
			string store = Game.Do ("tap 675 40");
			Assert.Contains ("Label Star \"250\"", store);
			Assert.Contains ("Button Button_WoodenPanel \"SHERIN__\"", store);
			Assert.Contains ("Button Button_WoodenPanel \"Master\"", Game.Do ("drag 200 380 200 80", "wait 0.5"));
			// Dragging back returns the list, so the later taps hit the same rows as before.
			Game.Do ("drag 200 80 200 380", "wait 0.5");

			// Tapping a row only previews that character's model; the stars are not spent yet.
			Game.Do ("tap 300 160");
			Assert.NotNull (GameObject.Find ("Store/Karate"));
			Assert.Null (GameObject.Find ("Store/Normal"));
			Game.Do ("tap 600 390");
			// The purchase takes 250 down to 50 and selects player 1.
			Assert.Equal (50, PlayerDataFile.Stars);
			Assert.True (StoreManager.IsPlayerBought (1));
			Assert.False (StoreManager.IsPlayerBought (5));
			Assert.Equal (1, PlayerDataFile.SelectedPlayer);
			Assert.Contains ("Label Button_Selected", Game.Do ("wait 0.02"));

			// Player 0 is already owned, so selecting it costs nothing.
			Game.Do ("tap 300 60", "tap 600 390");
			Assert.Equal (0, PlayerDataFile.SelectedPlayer);
			Assert.Equal (50, PlayerDataFile.Stars);

			// A refused purchase changes neither the stars, ownership nor the selection.
			Assert.Contains ("toast You do not have enough stars", Game.Do ("tap 300 260", "tap 600 390"));
			Assert.Equal (50, PlayerDataFile.Stars);
			Assert.False (StoreManager.IsPlayerBought (2));
			Assert.Equal (0, PlayerDataFile.SelectedPlayer);

			// Reselecting owned player 1 is free, and the next run uses its model.
			Game.Do ("tap 300 160", "tap 600 390", "back", "tap 680 400", "wait 0.02");
			Assert.Equal (50, PlayerDataFile.Stars);
			Assert.NotNull (GameObject.Find ("Character/Models/Karate"));
			Assert.Null (GameObject.Find ("Character/Models/Normal"));
		});
	}
}
