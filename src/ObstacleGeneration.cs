/*
 * Pools obstacle transforms by name, places them in lanes along roads, and returns them to the
 * pool once the camera has passed them. Start fills the pool from the children of ObstaclePool.
 * AddObstacleFromPoolOnCurrentRoad places an obstacle at once, while requests for the next road
 * wait in a queue until SwitchRoad raises SwitchEvent; they are then placed on whichever of the
 * environment's two roads is not current. On CurrentRoadChangeEvent the next-road list is appended
 * to the current-road list. Update sends at most one passed obstacle back to the pool each frame
 * and raises ObstacleResetEvent for it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGeneration : MonoBehaviour
{
	/// <summary>
	/// Carries the obstacle transform being sent back to the pool to ObstacleResetEvent
	/// subscribers.
	/// </summary>
	public class ObstacleResetEventArgs : System.EventArgs
	{
		public Transform obstacle;
		
		public ObstacleResetEventArgs(Transform obstacle)
		{
			this.obstacle = obstacle;
		}
	}
	
	/// <summary>
	/// Static, so subscribers hear resets from every ObstacleGeneration instance; it is always
	/// raised with a null sender.
	/// </summary>
	public static event System.EventHandler<ObstacleResetEventArgs> ObstacleResetEvent;
	
	/// <summary>
	/// How far, along the road's forward axis, an obstacle must lie behind the camera before it
	/// returns to the pool.
	/// </summary>
	public float resettingOffset;
	
	/// <summary>
	/// Free obstacles keyed by GameObject name; names must be unique, because Dictionary.Add throws
	/// on a duplicate key.
	/// </summary>
	private Dictionary<string,Transform> objectsInPool;
	
	/// <summary>
	/// Kept in placement order: index 0 is the first checked for reset, and the last entry is where
	/// the spacing for the next placement is measured from.
	/// </summary>
	public List<Transform> obstaclesOnCurrentRoad;
	private List<Transform> obstaclesOnNextRoad;
	
	public struct PendingObstacleData
	{
		public PlayerMovement.LANE lane;
		public float distanceFromLastObstacle;
		public string obstacleName;
	}
	
	private List<PendingObstacleData> pendingObstacles;
	
	private GameObject pool;
	
	private static void TriggerObstacleResetEvent(ObstacleResetEventArgs args)
	{
		if(ObstacleResetEvent != null)
		{
			ObstacleResetEvent(null, args);
		}
	}
	
	void Awake()
	{	
		objectsInPool = new Dictionary<string,Transform>();
		
		obstaclesOnCurrentRoad = new List<Transform>();
		obstaclesOnNextRoad = new List<Transform>();
		
		pendingObstacles = new List<PendingObstacleData>();
		
		SwitchRoad.CurrentRoadChangeEvent += SwitchRoad_CurrentRoadChangeEvent;
		SwitchRoad.SwitchEvent += SwitchRoad_SwitchEvent;
	}
	
	void SwitchRoad_SwitchEvent (object sender, System.EventArgs e)
	{
		SwitchRoad.Road nextRoad;
		
		// The next road is the environment road whose start point differs from the current road's,
		// compared by Transform reference.
		if(SwitchRoad.CurrentRoad.startPoint == WorldGeneration.CurrentEnvironment.firstRoadStartPoint)
		{
			nextRoad.startPoint = WorldGeneration.CurrentEnvironment.secondRoadStartPoint;
			nextRoad.endPoint = WorldGeneration.CurrentEnvironment.secondRoadEndPoint;
		}
		else
		{
			nextRoad.startPoint = WorldGeneration.CurrentEnvironment.firstRoadStartPoint;
			nextRoad.endPoint = WorldGeneration.CurrentEnvironment.firstRoadEndPoint;
		}
		
		// The count is taken first because each pass removes index 0; every queued request is used
		// up, and one that cannot be placed is simply dropped.
		int obstaclesCount = pendingObstacles.Count;
		for(int i = 0; i < obstaclesCount; i++)
		{
			// The helper only positions the transform; moving it from the pool into the list
			// happens here, on success.
			if(AddObstacleFromPool(pendingObstacles[0].lane,pendingObstacles[0].distanceFromLastObstacle,pendingObstacles[0].obstacleName,nextRoad,obstaclesOnNextRoad))
			{
				obstaclesOnNextRoad.Add(objectsInPool[pendingObstacles[0].obstacleName]);
				objectsInPool.Remove(pendingObstacles[0].obstacleName);
			}
			
			pendingObstacles.RemoveAt(0);
		}
	}
	
	void SwitchRoad_CurrentRoadChangeEvent (object sender, System.EventArgs e)
	{
		ChangeCurrentObstacleList();
	}
	
	void Start()
	{
		pool = GameObject.Find("ObstaclePool");
		
		// Only direct children of ObstaclePool enter the pool; this relies on Awake having already
		// created the dictionary.
		foreach(Transform child in pool.transform)
		{
			objectsInPool.Add(child.name,child);
		}
	}
	void Update()
	{
		if(obstaclesOnCurrentRoad.Count > 0)
		{
			// Truncating forward.z to int picks the axis: 0 means the road runs along x, otherwise
			// along z. Multiplying by the forward sign handles either direction; for example
			// forward.x = -1, obstacle x = 50, offset 5, camera x = 40 gives -45 < -40, so the
			// obstacle is reset.
			if((int)SwitchRoad.CurrentRoad.startPoint.forward.z == 0)
			{
				if(SwitchRoad.CurrentRoad.startPoint.forward.x * obstaclesOnCurrentRoad[0].position.x + resettingOffset < SwitchRoad.CurrentRoad.startPoint.forward.x * Camera.main.transform.position.x)
				{
					ResetObstacle(obstaclesOnCurrentRoad);
				}
			}
			else
			{
				if(SwitchRoad.CurrentRoad.startPoint.forward.z * obstaclesOnCurrentRoad[0].position.z + resettingOffset < SwitchRoad.CurrentRoad.startPoint.forward.z * Camera.main.transform.position.z)
				{
					ResetObstacle(obstaclesOnCurrentRoad);
				}	
			}
		}
	}
	
	private void ResetObstacle(List<Transform> obstacleList)
	{
		// Subscribers are notified before the obstacle is reparented and moved.
		TriggerObstacleResetEvent(new ObstacleResetEventArgs(obstacleList[0]));
	
		obstacleList[0].parent = pool.transform;
		
		// A zero local position parks it at the pool object's origin.
		obstacleList[0].localPosition = new Vector3(0.0f,0.0f,0.0f);
		
		objectsInPool.Add(obstacleList[0].name,obstacleList[0]);
		obstacleList.RemoveAt(0);	
	}
	
	private void ChangeCurrentObstacleList()
	{
		//GET NEXT OBSTACLE LIST AS CURRENT OBSTACLE LIST
		int obstaclesCount = obstaclesOnNextRoad.Count;
		// Appends rather than replaces, so obstacles still on the old road stay in the current
		// list and are still reset by Update.
		for(int i = 0; i < obstaclesCount; i++)
		{
			obstaclesOnCurrentRoad.Add(obstaclesOnNextRoad[0]);
			obstaclesOnNextRoad.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// Returns every placed obstacle to the pool, raising ObstacleResetEvent for each, and discards
	/// queued next-road requests.
	/// </summary>
	public void ClearAllObstacles()
	{
		int count = obstaclesOnCurrentRoad.Count;
		for(int i = 0; i < count; i++)
		{
			ResetObstacle(obstaclesOnCurrentRoad);
		}
		
		count = obstaclesOnNextRoad.Count;
		for(int i = 0; i < count; i++)
		{
			ResetObstacle(obstaclesOnNextRoad);
		}
		
		pendingObstacles.Clear();
	}
	
	/// <summary>
	/// Returns false and leaves the pool unchanged when the name is not free or the computed spot
	/// lies past the road's end.
	/// </summary>
	public bool AddObstacleFromPoolOnCurrentRoad(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName)
	{
		if(AddObstacleFromPool(lane,distanceFromLastObstacle,obstacleName,SwitchRoad.CurrentRoad,obstaclesOnCurrentRoad))
		{
			//we can re-Add this new free obstacle to the current obstacles list
			obstaclesOnCurrentRoad.Add(objectsInPool[obstacleName]);
			//and remove it from the pool
			objectsInPool.Remove(obstacleName);
			return true;
		}
		return false;
	}
	
	public void AddObstacleFromPoolOnNextRoad(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName)
	{
		//tant qu'on a pas switché de route, les positions des obstacles a l'autre route ne sont pas déterminées
		//il faut donc attendre ce point afin de positionner l'obstacle sur l'autre route
		
		PendingObstacleData po;
		po.distanceFromLastObstacle = distanceFromLastObstacle;
		po.lane = lane;
		po.obstacleName = obstacleName;
		
		pendingObstacles.Add(po);
		
	}
	
	/// <summary>
	/// Positions the named pooled obstacle on the road without taking it out of the pool; on true,
	/// the caller adds it to obstaclesList and removes it from objectsInPool.
	/// </summary>
	private bool AddObstacleFromPool(PlayerMovement.LANE lane, float distanceFromLastObstacle, string obstacleName, SwitchRoad.Road road, List<Transform> obstaclesList)
	{
		if(objectsInPool.ContainsKey(obstacleName))
		{
			float position = 0.0f;
			Transform t = objectsInPool[obstacleName];
			
			// Spacing is measured from the last obstacle in the list, or from the road start if
			// the list is empty; on a +z road starting at z = 100, distance 30 gives 130, and a
			// following request of 20 gives 150.
			if(obstaclesList.Count > 0)
			{
				if((int)road.startPoint.forward.z == 0)
				{
					position = obstaclesList[obstaclesList.Count-1].position.x + road.startPoint.forward.x * distanceFromLastObstacle;
				}
				else
				{
					position = obstaclesList[obstaclesList.Count-1].position.z + road.startPoint.forward.z * distanceFromLastObstacle;
				}
			}
			else
			{
				if((int)road.startPoint.forward.z == 0)
				{
					position = road.startPoint.position.x + road.startPoint.forward.x * distanceFromLastObstacle;
				}
				else
				{
					position = road.startPoint.position.z + road.startPoint.forward.z * distanceFromLastObstacle;
				}
			}
			
			
			switch(lane)
			{
			case PlayerMovement.LANE.LEFT:
				// When right.z truncates to 0, the lane offset goes on x and the forward position
				// on z, otherwise the reverse; LEFT uses -laneOffset, MID none, RIGHT +laneOffset,
				// and y is always 0.
				if((int)road.startPoint.right.z == 0)
				{
					t.position = new Vector3(road.startPoint.position.x + (road.startPoint.right.x *(-PlayerMovement.laneOffset)),0.0f,position);
				}
				else
				{
					t.position = new Vector3(position,0.0f,road.startPoint.position.z + (road.startPoint.right.z *(-PlayerMovement.laneOffset)));
				}
				break;
			case PlayerMovement.LANE.MID:
				if((int)road.startPoint.right.z == 0)
				{
					t.position = new Vector3(road.startPoint.position.x,0.0f,position);
				}
				else
				{
					t.position = new Vector3(position,0.0f,road.startPoint.position.z);
				}
				break;
			case PlayerMovement.LANE.RIGHT:
				if((int)road.startPoint.right.z == 0)
				{
					t.position = new Vector3(road.startPoint.position.x + (road.startPoint.right.x * PlayerMovement.laneOffset),0.0f,position);
				}
				else
				{
					t.position = new Vector3(position,0.0f,road.startPoint.position.z + (road.startPoint.right.z * PlayerMovement.laneOffset));
				}
				break;
			}
			
			// A spot past endPoint is rejected and the obstacle's local position is zeroed, which
			// puts it back at the pool origin because it is still parented there.
			if((int)road.startPoint.forward.z == 0)
			{
				if(road.startPoint.forward.x * t.position.x > road.startPoint.forward.x * road.endPoint.position.x )
				{
					t.localPosition = new Vector3(0.0f,0.0f,0.0f);
					return false;
				}
			}
			else
			{
				if(road.startPoint.forward.z * t.position.z > road.startPoint.forward.z * road.endPoint.position.z )
				{
					t.localPosition = new Vector3(0.0f,0.0f,0.0f);
					return false;
				}
			}
			
			// Parenting the obstacle to the road's start point makes it move with that point.
			t.parent = road.startPoint;
			
			// Adds 180 degrees of yaw so the obstacle faces opposite to the start point's heading.
			t.eulerAngles = new Vector3(road.startPoint.eulerAngles.x,road.startPoint.eulerAngles.y + 180.0f,road.startPoint.eulerAngles.z);
			
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Removes the handlers added in Awake, so SwitchRoad's static events stop calling into this
	/// destroyed component.
	/// </summary>
	void OnDestroy()
	{
		SwitchRoad.CurrentRoadChangeEvent -= SwitchRoad_CurrentRoadChangeEvent;
		SwitchRoad.SwitchEvent -= SwitchRoad_SwitchEvent;
	}
}
