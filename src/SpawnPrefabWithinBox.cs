/*
 * Spawns prefabToSpawn every spawnRate seconds at a random point in a local rectangle, which
 * TransformPoint converts to world space.
 */
using UnityEngine;

public class SpawnPrefabWithinBox : MonoBehaviour {
	
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	
	private Vector2 spawningPoint;

	public GameObject prefabToSpawn;

	public float spawnRate = 1f;

	private Transform myTransform;
	
	void OnEnable () {
	
		myTransform = transform;
		// The first spawn happens at once. spawnRate is read only here, so a change takes effect
		// after the next enable.
		InvokeRepeating ("SpawnPrefab", 0, spawnRate);
	}
		

	void OnDisable ()
	{

		CancelInvoke ();
	}

	void SpawnPrefab ()
	{
		spawningPoint = new Vector2 (Random.Range(minX, maxX), Random.Range (minY, maxY));
		
		Instantiate(prefabToSpawn, myTransform.TransformPoint(spawningPoint), Quaternion.identity);
	}
}
