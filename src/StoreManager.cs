/*
 * Buys and selects playable characters by spending stars, storing ownership flags, the star
 * balance and the selected character in PlayerDataFile. BuyCharacter checks ownership through
 * IsPlayerBought, reads the price from GetCharacterCostPrice, then deducts stars, sets the flag
 * and selects. Pop-ups go through AndroidInterface.
 */
using UnityEngine;

public static class StoreManager
{
	public enum Currency 
	{
		STAR = 0
	}

	/// <summary>
	/// The characters in id order; each name is also the object name of its model and its store label.
	/// </summary>
	public enum Characters
	{
		Normal = 0,
		Karate = 1,
		Boxer = 2,
		Villain = 3,
		SHERIN__ = 4,
		Master = 5
	}
	
	/// <summary>
	/// Character ids 0 to 5 each map to their own ownership flag; any other id counts as not owned.
	/// </summary>
	public static bool IsPlayerBought(int id)
	{
		switch (id)
		{
			case 0:
				return PlayerDataFile.IsNormalBought;
			case 1:
				return PlayerDataFile.IsKarateBought;
			case 2:
				return PlayerDataFile.IsBoxerBought;
			case 3:
				return PlayerDataFile.IsVillianBought;
				case 4:
					return PlayerDataFile.IsXeggBought;
			case 5: 
					return PlayerDataFile.IsNFLBought;
			default:
				
				return false;
		}
	}

	/// <summary>
	/// Every known character costs 200 stars.
	/// </summary>
	public static int GetCharacterCostPrice(int id)
	{
		switch (id)
		{
		case 0: return 200;
		case 1: return 200;
		case 2: return 200;
		case 3: return 200;
		case 4: return 200;
		case 5: return 200;
		default: return -1;
		}
	}
	
	public static bool BuyCharacter(int id) {
		int stars = PlayerDataFile.Stars;

		// An owned character is reselected without charging or showing a pop-up.
		if (IsPlayerBought(id)) {
			SelectNewCharacter(id);
			return true;
		}
		
		int cost = GetCharacterCostPrice(id);
		
		// With 250 stars and cost 200, 50 stars remain, the flag is set and the character becomes
		// selected.
		if (stars >= cost) {
			PlayerDataFile.Stars -= cost;

			switch (id)
			{
				case 0: 
					PlayerDataFile.IsNormalBought = true;
					break;
				case 1: 
					PlayerDataFile.IsKarateBought = true;
					break;
				case 2:
					PlayerDataFile.IsBoxerBought = true;
					break;
				case 3:
					PlayerDataFile.IsVillianBought = true;
					break;
				case 4:
					PlayerDataFile.IsXeggBought = true;
					break;
				case 5:
					PlayerDataFile.IsNFLBought = true;
					break;
			}
			
			SelectNewCharacter(id);

			return true;
		} else {
			// Stars and ownership are left unchanged.
			ShowNotEnoughCurrencyPopUp();
			return false;
		}
	}

	static bool IsEveryPlayerBought()
	{
		return (IsPlayerBought(0) && IsPlayerBought(1) && IsPlayerBought(2) && IsPlayerBought(3) && IsPlayerBought(4));
	}
	
	static void SelectNewCharacter(int id)
	{
		PlayerDataFile.SelectedPlayer = id;
	}	

	public static void ShowAlreadyBoughtPopUp()
	{
		AndroidInterface.ShowPopUp("You have already bought this item");
	}

	public static void ShowNotEnoughCurrencyPopUp()
	{
		AndroidInterface.ShowPopUp("You do not have enough stars to buy this item");
	}

	public static void ShowSuccessfullBuyPopUp()
	{
		AndroidInterface.ShowPopUp("Your transaction was succesfull");
	}
}
