/*
 * Handles the player's trigger contacts to lay out the road ahead and to track which of two
 * alternating road segments is current. A RoadSwitchCollider contact places the other segment
 * after the current road's end, straight or through a turn piece, then raises SwitchEvent. A turn
 * collider rotates 90 degrees and flips the current road, while CurrentRoadCollider flips it
 * without turning; both raise CurrentRoadChangeEvent. Turn flags are set from outside through the
 * two properties and used up at the next road-switch contact. All positions come from
 * WorldGeneration.CurrentEnvironment, which WorldGeneration.Start must fill first.
 */
using UnityEngine;

public class SwitchRoad : MonoBehaviour
{
	/// <summary>
	/// Start and end markers of one segment; other code tells the first road from the second by
	/// comparing startPoint.
	/// </summary>
	public struct Road
	{
		public Transform startPoint;
		public Transform endPoint;
	}

	/// <summary>
	/// A static struct, so its fields are assigned in place on this one shared value.
	/// </summary>
	public static Road CurrentRoad;
	public static event System.EventHandler SwitchEvent;

	/// <summary>
	/// Sends a null sender and null args, so handlers cannot use either.
	/// </summary>
	private static void TriggerRoadSwitchEvent ()
	{
		if (SwitchEvent != null) {
			SwitchEvent (null, null);
		}
	}

	public static event System.EventHandler CurrentRoadChangeEvent;

	private static void TriggerCurrentRoadChangeEvent ()
	{
		if (CurrentRoadChangeEvent != null) {
			CurrentRoadChangeEvent (null, null);
		}
	}

	static bool SetRightTurn;

	/// <summary>
	/// A set is ignored unless the right-turn anchor already holds a turn piece. Setting true
	/// clears the left flag so at most one turn is pending; setting false leaves the left flag
	/// alone.
	/// </summary>
	public static bool SetRightTurnProperty {
		get{
			return SetRightTurn;
		}
		set{
			if (WorldGeneration.CurrentEnvironment.rightTurnStartPoint.childCount > 0) {
				if (value == true) {
					SetLeftTurn = false;
				}
				SetRightTurn = value;
			}
		}
	}

	static bool SetLeftTurn;

	/// <summary>
	/// Mirror of the right-turn property: ignored while the left-turn anchor is empty, and true
	/// clears the right flag.
	/// </summary>
	public static bool SetLeftTurnProperty {
		get{
			return SetLeftTurn;
		}
		set{
			if (WorldGeneration.CurrentEnvironment.leftTurnStartPoint.childCount > 0) {
				if (value == true) {
					SetRightTurn = false;
				}
				SetLeftTurn = value;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name == "RoadSwitchCollider") {
			// The segment placed is always the other road, attached at the current road's end
			// marker.
			if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint) {
				if (SetRightTurn == true) {
					SetRightTurn = false;
					// The flag is cleared first so one request affects only this junction. The
					// turn piece takes the end marker's pose, then the next road starts at the
					// turn's end marker, so the road continues in the turned direction.
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.eulerAngles;
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position = WorldGeneration.CurrentEnvironment.rightTurnEndPoint.position;
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.rightTurnEndPoint.eulerAngles;
				} else if (SetLeftTurn == true) {
					SetLeftTurn = false;
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.eulerAngles;
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position = WorldGeneration.CurrentEnvironment.leftTurnEndPoint.position;
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.leftTurnEndPoint.eulerAngles;
				} else {
					// With no turn pending, both turn pieces are moved up to y 1000. The next road
					// starts at the current end marker with this object's rotation.
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = new Vector3 (0, 1000, 0);
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = new Vector3 (0, 1000, 0);
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.position = WorldGeneration.CurrentEnvironment.firstRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.secondRoadStartPoint.eulerAngles = transform.eulerAngles;
				}
				// Raised after the layout has moved, so WorldGeneration can swap in pending
				// environment pieces on the road now ahead.
				TriggerRoadSwitchEvent ();
			} else if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.secondRoadStartPoint) {

				if (SetRightTurn == true) {
					SetRightTurn = false;
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.eulerAngles;
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position = WorldGeneration.CurrentEnvironment.rightTurnEndPoint.position;
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.rightTurnEndPoint.eulerAngles;
				} else if (SetLeftTurn == true) {
					SetLeftTurn = false;
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.eulerAngles;
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position = WorldGeneration.CurrentEnvironment.leftTurnEndPoint.position;
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles = WorldGeneration.CurrentEnvironment.leftTurnEndPoint.eulerAngles;
				} else {
					WorldGeneration.CurrentEnvironment.leftTurnStartPoint.position = new Vector3 (0, 1000, 0);
					WorldGeneration.CurrentEnvironment.rightTurnStartPoint.position = new Vector3 (0, 1000, 0);
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.position = WorldGeneration.CurrentEnvironment.secondRoadEndPoint.position;
					WorldGeneration.CurrentEnvironment.firstRoadStartPoint.eulerAngles = transform.eulerAngles;
				}

				TriggerRoadSwitchEvent ();
			}
		} else if (other.name == "LeftTurnCollider") {
			// The y rotation of -90 follows the left turn, and SwitchCurrentRoad then makes the
			// other segment current.
			transform.Rotate (new Vector3 (0, -90, 0));
			SwitchCurrentRoad ();
		} else if (other.name == "RightTurnCollider") {
			transform.Rotate (new Vector3 (0, 90, 0));
			SwitchCurrentRoad ();
		} else if (other.name == "CurrentRoadCollider") {
			// Swaps only when the current start is one of the two known road starts; otherwise
			// nothing changes and no event fires.
			if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.secondRoadStartPoint) {
				CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
				CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
				TriggerCurrentRoadChangeEvent ();
			} else if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint) {
				CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
				CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
				TriggerCurrentRoadChangeEvent ();
			}
		}
	}

	/// <summary>
	/// Unlike the CurrentRoadCollider branch, any start other than the first road's counts as the
	/// second here, so this always switches and always raises the event.
	/// </summary>
	void SwitchCurrentRoad ()
	{
		if (CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint) {
			CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
			CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
		} else {
			CurrentRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
			CurrentRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
		}
		TriggerCurrentRoadChangeEvent ();
	}
}
