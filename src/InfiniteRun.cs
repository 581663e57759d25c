/*
 * Keeps the runner near the world origin by recentring this object's direct children whenever the
 * character gets more than 1000 units from the origin on z or x. On that axis every other child is
 * shifted back by the character's coordinate and the character's own coordinate is set to zero.
 * For example, with the character at z = 1200, a child at z = 1250 moves to 50, so relative
 * distances stay the same.
 */
using UnityEngine;

public class InfiniteRun : MonoBehaviour 
{
	Transform character;
	
	Vector3 currentPosition;
	
	// Use this for initialization
	void Start () 
	{
		character = GameObject.Find("Character").transform;
	}
	
	// Update is called once per frame
	void Update () 
	{

		//CHANGE WORLD INFINITE RUN EN Z
		if(character.transform.position.z > 1000 || character.transform.position.z < -1000)
		{
			currentPosition = character.position;
			
			foreach (Transform child in transform)
			{
				if(character == child) 
				{
					child.position = new Vector3(child.position.x,child.position.y,0.0f);
				}
				else
				{
					child.position = new Vector3(child.position.x,child.position.y,child.position.z - currentPosition.z);
				}
			}
		}
		
		//AND CHANGE WORLD INFINITE RUN EN X
		if(character.transform.position.x > 1000 || character.transform.position.x < -1000)
		{
			// The x pass reads the position again, so it sees the character as the z pass above
			// left it.
			currentPosition = character.position;
			
			foreach (Transform child in transform)
			{
				if(character == child) 
				{
					child.position = new Vector3(0.0f,child.position.y,child.position.z);
				}
				else
				{
					child.position = new Vector3(child.position.x - currentPosition.x,child.position.y,child.position.z);
				}
			}
		}
	}
}
