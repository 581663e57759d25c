/*
 * Queues obstacle and star layouts onto road segments each time the player's current road changes.
 * It listens to SwitchRoad's road-change event, picks a layout by which of the two alternating
 * roads is now current, and asks the ObstacleGeneration component on the same object to place
 * pooled pieces by lane, number and name. The handler is added in Awake and removed in OnDestroy,
 * because the event is static and would otherwise keep calling a destroyed instance.
 */
using UnityEngine;

public class PatternGeneration : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, after Awake has already subscribed the handler that uses it.
	/// </summary>
	ObstacleGeneration obstacleGeneration;
	/// <summary>
	/// Makes the opening pieces on the first road go in only once per instance; later passes on the
	/// first road only fill the next road.
	/// </summary>
	bool isObstaclesAdded = false;
	void Start ()
	{
		obstacleGeneration = GetComponent<ObstacleGeneration> ();
	}

	void Awake ()
	{
		SwitchRoad.CurrentRoadChangeEvent += SwitchRoad_CurrentRoadChangeEvent;
	}

	void SwitchRoad_CurrentRoadChangeEvent (object sender, System.EventArgs e)
	{
		// When the first road becomes current the next road is the second, and the other way
		// round, so each branch lays out the road the player is about to reach.
		if (SwitchRoad.CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint) {
			if (!isObstaclesAdded) {
				isObstaclesAdded = true;
				obstacleGeneration.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, 210, "1_1");
				obstacleGeneration.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, 30, "2_Obstacle");
				obstacleGeneration.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, 140, "3_Obstacle");
				obstacleGeneration.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, 140, "4_Obstacle");
				obstacleGeneration.AddObstacleFromPoolOnCurrentRoad (PlayerMovement.LANE.MID, 140, "5_Obstacle");
			}
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 0, "Star_4");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "6_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "7_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "8_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "9_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "10_Obstacle");
			// At a session score of 10 or more the 10_2 piece is queued after 10_1; below 10 only
			// 10_1 is added.
			if (PlayerSessionData.SESSION_SCORE < 10) {
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "10_1_Obstacle");
			} else {
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "10_1_Obstacle");
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "10_2_Obstacle");
			}
		} else {
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 0, "Star_3");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "1_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "2_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "3_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "4_Obstacle");
			obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 140, "5_Obstacle");
			// Same score rule as above: the 5_2 piece is added after 5_1 only once the score is at
			// least 10.
			if (PlayerSessionData.SESSION_SCORE < 10) {
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "5_1_Obstacle");
			} else {
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "5_1_Obstacle");
				obstacleGeneration.AddObstacleFromPoolOnNextRoad (PlayerMovement.LANE.MID, 85, "5_2_Obstacle");
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy ()
	{
		SwitchRoad.CurrentRoadChangeEvent -= SwitchRoad_CurrentRoadChangeEvent;
	}
}
