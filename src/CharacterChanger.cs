/*
 * Names the characters by id, the name being both the object name of a character's model and its
 * store label. On the models' parent in the game level, it leaves only the selected model active.
 */
using UnityEngine;

public class CharacterChanger : MonoBehaviour
{
	public static string GetPlayerName (int id)
	{
		return ((StoreManager.Characters)id).ToString ();
	}

	public static string GetSelectedPlayerName ()
	{
		return GetPlayerName (PlayerDataFile.SelectedPlayer);
	}

	void Awake ()
	{
		foreach (Transform model in transform) {
			model.gameObject.SetActive (model.name == GetSelectedPlayerName ());
		}
	}
}
