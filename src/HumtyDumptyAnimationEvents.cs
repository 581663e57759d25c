/*
 * Receives the character's animation events, switching its material texture between the smile, sad
 * and starting textures and playing sounds. The end of the failure animation tells the main
 * camera's GamePlayMenu to show game over.
 */
using UnityEngine;

public class HumtyDumptyAnimationEvents : MonoBehaviour
{

	public Texture smileTexture;
	public Texture sadTexture;
	Texture originalTexture;
	Material materialHumptyDumpty;
	// Use this for initialization
	void Start ()
	{
		// The starting texture is saved once here, so later events can restore it after a smile or
		// sad face.
		materialHumptyDumpty = GetComponentInChildren<Renderer> ().material;
		originalTexture = materialHumptyDumpty.mainTexture;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void FailureAnimEndEvent ()
	{
		Camera.main.GetComponent<GamePlayMenu> ().OnFailureAnimEnded ();
	}

	public void SuccessAnimStarted()
	{
		materialHumptyDumpty.mainTexture = smileTexture;
		GamePlaySounds.play ("Success");
	}

	public void SmashAnimStarted ()
	{
		materialHumptyDumpty.mainTexture = originalTexture;
	}

	public void SmashAnimEnded()
	{

	}

	public void RunAnimStarted()
	{
		materialHumptyDumpty.mainTexture = originalTexture;
	}
	public void SuperAnimStarted(){
		if (PlayerDataFile.SelectedPlayer == (int)StoreManager.Characters.SHERIN__) {
			materialHumptyDumpty.mainTexture = smileTexture;
		} else {
			materialHumptyDumpty.mainTexture = originalTexture;
		}
	}


	public void FailureAnimStarted ()
	{
		materialHumptyDumpty.mainTexture = sadTexture;
		// The object named Ball is hidden on failure only for this one character.
		if(PlayerDataFile.SelectedPlayer == (int)StoreManager.Characters.Master)
			GameObject.Find ("Ball").SetActive(false);
		GamePlayMusic.stop ("Background Music");
		GamePlaySounds.play ("Failure");
	}
	public void SuccessAnimEnded()
	{
		materialHumptyDumpty.mainTexture = originalTexture;
	}
}
