/*
 * Makes the rung solid only at a usable player height. From 2 s after Start it looks the player up
 * by name each physics step until found. A 3D rung is on between rungBase and rungCeiling above
 * it, and a 2D rung while the player is at or above it.
 */
using UnityEngine;

public class LadderRungScript : MonoBehaviour
{
	private GameObject playerGO;
	private Collider rungCollider;
	public Collider2D rungCollider2D;

	public float rungBase = 0.8f;
	public float rungCeiling = 2f;

	private bool allowFind_Bool;

	// Use this for initialization
	void Start ()
	{
		if(rungCollider2D == null){
			if(GetComponent<Collider>()) rungCollider = GetComponent<Collider>();
			else if(GetComponent<Collider2D>()) rungCollider2D = GetComponent<Collider2D>();
		}
		Invoke("EnableFind", 2f);
	}
	void EnableFind ()
	{
		allowFind_Bool = true;
	}
	
	void FixedUpdate ()
	{
		if(playerGO == null && allowFind_Bool) {
			// Later matches overwrite earlier ones: Caldavel Debug wins over Caldavel, and
			// ChibiCaldavel_Prefab is only sought when Caldavel Debug is absent.
			if(GameObject.Find("Caldavel")) playerGO = GameObject.Find("Caldavel");
			if(GameObject.Find("Caldavel Debug")) playerGO = GameObject.Find("Caldavel Debug");
			else if(GameObject.Find("ChibiCaldavel_Prefab")) playerGO = GameObject.Find("ChibiCaldavel_Prefab");
		}
		
	}

	void Update ()
	{
		if(playerGO){
			if(rungCollider){
				// For a rung at y 10 with the default values, the collider is on only for player y
				// from 10.8 to 12.
				if(playerGO.transform.position.y < transform.position.y+rungBase || playerGO.transform.position.y > transform.position.y+rungCeiling) rungCollider.enabled = false;
					else rungCollider.enabled = true;
			}
			if (rungCollider2D){
				if(playerGO.transform.position.y < transform.position.y) rungCollider2D.enabled = false;
					else rungCollider2D.enabled = true;
			}
		}
	}
}
