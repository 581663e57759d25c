/*
 * Assembles the playing world from pooled road pieces: two straight segments that take turns being
 * ahead, plus one left and one right turn piece, each parented under a fixed anchor. Start finds
 * the anchors, fills the static CurrentEnvironment that SwitchRoad reads, and places the chosen
 * environment's pieces. ChangeEnvironment marks a new environment as pending, and later
 * SwitchEvent calls swap pieces only on a road the player is not on, so the segment underfoot is
 * never re-parented. Pieces taken off an anchor return to the previous environment, or to
 * Transitions for the transition piece.
 */
using UnityEngine;

public class WorldGeneration : MonoBehaviour
{
	/// <summary>
	/// Pool object whose children are matched by the exact names FirstRoad, SecondRoad, LeftTurn
	/// and RightTurn.
	/// </summary>
	public Transform currentEnvironment;
	/// <summary>
	/// Each flag is true once that road's anchor holds the current environment's road.
	/// ChangeEnvironment clears both and accepts no new request until both are set again.
	/// </summary>
	bool isFirstRoadSet, isSecondRoadSet;
	/// <summary>
	/// The two left fields hold road pieces of the new environment that could not go on their
	/// anchor yet; SwitchRoad_SwitchEvent places them on a later switch.
	/// </summary>
	Transform firstRoadleftTransform, secondRoadleftTransform, previousEnvironment, transitionsParent;
	public struct Environment
	{
		public Transform firstRoadStartPoint;
		public Transform secondRoadStartPoint;
		public Transform firstRoadEndPoint;
		public Transform secondRoadEndPoint;
		public Transform leftTurnStartPoint;
		public Transform leftTurnEndPoint;
		public Transform rightTurnEndPoint;
		public Transform rightTurnStartPoint;
	}

	public static Environment CurrentEnvironment;

	void Awake ()
	{
		SwitchRoad.SwitchEvent += SwitchRoad_SwitchEvent;
	}

	void SwitchRoad_SwitchEvent (object sender, System.EventArgs e)
	{
		// The first switch after a change runs the full replacement; later switches finish
		// whichever road was held back.
		if (isEnvironmentSet == false) {
			ReplaceEnvironment ();
		} else {
			// Only a road the player is not on is swapped, and at most one per event because of
			// the else-if.
			if (isFirstRoadSet == false && SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.firstRoadStartPoint) {
				RemovePreviousAddNewChild (firstRoadleftTransform, CurrentEnvironment.firstRoadStartPoint);
				CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("World/FirstRoadStartPoint/FirstRoad/FirstRoadEndPoint").transform;
				isFirstRoadSet = true;
			} else if (!isSecondRoadSet && SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.secondRoadStartPoint) {
				RemovePreviousAddNewChild (secondRoadleftTransform, CurrentEnvironment.secondRoadStartPoint);
				CurrentEnvironment.secondRoadEndPoint = GameObject.Find ("World/SecondRoadStartPoint/SecondRoad/SecondRoadEndPoint").transform;
				isSecondRoadSet = true;
			}
		}
	}

	void Start ()
	{
		transitionsParent = GameObject.Find ("Transitions").transform;
		CurrentEnvironment.firstRoadStartPoint = GameObject.Find ("FirstRoadStartPoint").transform;
		CurrentEnvironment.secondRoadStartPoint = GameObject.Find ("SecondRoadStartPoint").transform;
		CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("FirstRoadEndPoint").transform;
		CurrentEnvironment.secondRoadEndPoint = GameObject.Find ("SecondRoadEndPoint").transform;
		CurrentEnvironment.leftTurnStartPoint = GameObject.Find ("LeftTurnStartPoint").transform;
		CurrentEnvironment.rightTurnStartPoint = GameObject.Find ("RightTurnStartPoint").transform;

		// Only the first road anchor is fixed at the origin; SwitchRoad positions the other
		// anchors at junctions.
		CurrentEnvironment.firstRoadStartPoint.position = new Vector3 (0, 0, 0);
		
		// CurrentRoad is still unset here, so neither road counts as occupied and every matching
		// piece is placed at once.
		ReplaceEnvironment ();

		// The second road is marked current at startup, so the first road counts as the one ahead.
		SwitchRoad.CurrentRoad.startPoint = CurrentEnvironment.secondRoadStartPoint;
		SwitchRoad.CurrentRoad.endPoint = CurrentEnvironment.secondRoadEndPoint;
	}



	/// <summary>
	/// Cleared by ChangeEnvironment and set again when ReplaceEnvironment runs, so the next
	/// SwitchEvent knows whether the full replacement is still due.
	/// </summary>
	bool isEnvironmentSet = false;
	/// <summary>
	/// Pending transition piece from ChangeEnvironment; RemoveChild clears it when it takes the
	/// piece off an anchor.
	/// </summary>
	Transform transition;
	void ReplaceEnvironment ()
	{
		isEnvironmentSet = true;
		// The count is read up front because it drops as pieces move out. A piece moved to an
		// anchor leaves this parent and the next child shifts into the same index. A piece that
		// stays behind needs childIndex advanced past it.
		int childCount = currentEnvironment.transform.childCount;
		int childIndex = 0;
		for (int i = 0; i < childCount; i++) {
			Transform child = currentEnvironment.transform.GetChild (childIndex);
			if (child.name == "FirstRoad") {
				if (SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.firstRoadStartPoint) {
					// With a transition pending, the transition goes on the free road first. The
					// environment's own road is kept in firstRoadleftTransform and placed on a
					// later switch.
					if (transition == null) {
						RemovePreviousAddNewChild (child, CurrentEnvironment.firstRoadStartPoint);
						CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("World/FirstRoadStartPoint/FirstRoad/FirstRoadEndPoint").transform;
						isFirstRoadSet = true;
					} else {
						RemovePreviousAddNewChild (transition, CurrentEnvironment.firstRoadStartPoint);
						// The transition's end marker is looked up as its child named EndPoint.
						CurrentEnvironment.firstRoadEndPoint = GameObject.Find ("World/FirstRoadStartPoint/" + transition.name + "/EndPoint").transform;
						firstRoadleftTransform = child;
						childIndex++;
					}
				} else {
					firstRoadleftTransform = child;
					childIndex++;
				}
			} else if (child.name == "SecondRoad") {
				if (SwitchRoad.CurrentRoad.startPoint != CurrentEnvironment.secondRoadStartPoint) {
					if (transition == null) {
						RemovePreviousAddNewChild (child, CurrentEnvironment.secondRoadStartPoint);
						CurrentEnvironment.secondRoadEndPoint = GameObject.Find ("World/SecondRoadStartPoint/SecondRoad/SecondRoadEndPoint").transform;
						isSecondRoadSet = true;
					} else {
						RemovePreviousAddNewChild (transition, CurrentEnvironment.secondRoadStartPoint);
						CurrentEnvironment.secondRoadEndPoint = GameObject.Find ("World/SecondRoadStartPoint/" + transition.name + "/EndPoint").transform;
						secondRoadleftTransform = child;
						childIndex++;
					}
				} else {
					secondRoadleftTransform = child;
					childIndex++;
				}
			} else if (child.name == "LeftTurn") {
				RemovePreviousAddNewChild (child, CurrentEnvironment.leftTurnStartPoint);
				CurrentEnvironment.leftTurnEndPoint = GameObject.Find ("World/LeftTurnStartPoint/LeftTurn/LeftTurnEndPoint").transform;
			} else if (child.name == "RightTurn") {
				RemovePreviousAddNewChild (child, CurrentEnvironment.rightTurnStartPoint);
				CurrentEnvironment.rightTurnEndPoint = GameObject.Find ("World/RightTurnStartPoint/RightTurn/RightTurnEndPoint").transform;
			}
		}
	}

	public void ChangeEnvironment (string environmentSetName, Transform transition)
	{
		// The environment is looked up by name under RoadsPool.
		Transform nextEnvironment = GameObject.Find ("RoadsPool/" + environmentSetName).transform;
		// Requests are ignored until the previous change has finished on both roads, and for the
		// environment already in use.
		if (isEnvironmentSet && isFirstRoadSet && isSecondRoadSet) {
			if (nextEnvironment != currentEnvironment) {
				previousEnvironment = currentEnvironment;
				isEnvironmentSet = false;
				this.transition = transition;
				currentEnvironment = nextEnvironment;
				isFirstRoadSet = false;
				isSecondRoadSet = false;
				// Each turn flag is cleared if its anchor holds a piece, so the next junction goes
				// straight.
				SwitchRoad.SetLeftTurnProperty = false;
				SwitchRoad.SetRightTurnProperty = false;
			}
		}
	}

	void RemovePreviousAddNewChild (Transform newChild, Transform parent)
	{
		RemoveChild (parent);
		AddNewChild (newChild, parent);
	}

	/// <summary>
	/// Snaps the piece to the anchor's origin and rotation; a null piece leaves the anchor empty.
	/// </summary>
	static void AddNewChild (Transform newChild, Transform parent)
	{
		if (newChild != null) {
			newChild.parent = parent;
			newChild.localPosition = new Vector3 (0, 0, 0);
			newChild.localEulerAngles = new Vector3 (0, 0, 0);
		}
	}

	void RemoveChild (Transform parent)
	{
		// Only the first child is taken, so each anchor is expected to hold a single piece. Its
		// local pose is reset after it is re-parented.
		if (parent.childCount > 0) {
			Transform childToRemove = parent.GetChild (0).transform;
			// The transition piece goes back to Transitions and the pending reference is cleared;
			// any other piece returns to previousEnvironment.
			if (childToRemove == transition) {
				childToRemove.parent = transitionsParent;
				transition = null;
			} else {
				childToRemove.parent = previousEnvironment;
			}
			childToRemove.localEulerAngles = new Vector3 (0, 0, 0);
			childToRemove.localPosition = new Vector3 (0, 0, 0);
		}
	}


	void Update ()
	{
	}

	void OnDestroy ()
	{
		// The event is static, so this unsubscribes to stop a destroyed instance from being
		// called.
		SwitchRoad.SwitchEvent -= SwitchRoad_SwitchEvent;
	}
}
