/*
 * Spawns the prefab only once per run, since the static reference outlives scene reloads and
 * blocks repeats.
 */
using UnityEngine;

public class LoadNotDestructible : MonoBehaviour {

    public Transform notDestructiblePrefab;
    public static Transform notDestructible = null;
	void Start () {
       if(notDestructible == null) {    
            notDestructible = Instantiate(notDestructiblePrefab) as Transform;
       }
	}
	
}
