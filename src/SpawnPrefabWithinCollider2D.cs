/*
 * Spawns one prefabToSpawn on every physics step at a random point inside the object's
 * PolygonCollider2D.
 */
using UnityEngine;

public class SpawnPrefabWithinCollider2D : MonoBehaviour {

	public GameObject prefabToSpawn;
	private PolygonCollider2D myCollider;

	
	// Use this for initialization
	void Start ()
	{
		myCollider = GetComponent <PolygonCollider2D> ();
		
	}
	
	void FixedUpdate ()
	{
		Instantiate(prefabToSpawn, PointInArea(), Quaternion.identity);

	}
	
	/// <summary>
	/// Samples points in the collider's bounding box and keeps one once OverlapPoint confirms it
	/// lies inside the polygon. After 101 failed samples it returns the last one, which may lie
	/// outside the shape.
	/// </summary>
	public Vector3 PointInArea ()
	{
		Bounds bounds= myCollider.bounds;
		
		float x = 0;
		float y = 0;
		
		int numTries = 0;
		
		do
			
		{
			//Get a random position inside the boundaries of the 2D collider.
			
			x = Random.Range (bounds.min.x, bounds.max.x);
			y = Random.Range (bounds.min.y, bounds.max.y);
			numTries ++;
			
		}while (!myCollider.OverlapPoint ( new Vector2 (x, y)) && numTries <= 100);//We don't want an infinite loop, so limit it to 100 tries.
		
		return new Vector3 (x, y, 0);
	}
}
