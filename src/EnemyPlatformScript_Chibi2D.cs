/*
 * Keeps this object on a host enemy and spawns a replacement host from a prefab once the old one
 * is gone. While the host exists, Update follows its position and records its movement AI timing,
 * facing and sprite flips. When platformHost becomes null, Update schedules respawnHost once.
 * respawnHost then builds the new host and restores that snapshot.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyPlatformScript_Chibi2D : MonoBehaviour {

	public GameObject platformHost;

	public GameObject prefabToSpawn;

	float timeUntilRespawn = 2f;

	bool respawnTriggered;

	Vector3 lastPositionOfHost;

	float savedNextDirectionChange;

	bool savedFlipX;
	bool savedFlipY;

	float savedMaxSpeed;
	float savedDirectionChangeRate;

	Simple_2D_Movement_AI sMAI;
	SpriteRenderer spRend;

	float timeSinceDespawn;

	int savedFacing;

	// Use this for initialization
	void Start () {
		sMAI = platformHost.GetComponent<Simple_2D_Movement_AI> ();
		spRend = platformHost.GetComponent<SpriteRenderer> ();
		// These are read once from the scene's first host and reapplied on every respawn.
		savedMaxSpeed = sMAI.maxSpeed;
		savedDirectionChangeRate = sMAI.directionChangeRate;
	}
	
	// Update is called once per frame
	void Update () {

		if (platformHost != null) {
			// Set this transform's position to the host's position
			transform.position = platformHost.transform.position;

			// track host's position
			lastPositionOfHost = platformHost.transform.position;

			// keep saved values of moveDirection, facing, flipX, flipY
			savedNextDirectionChange = sMAI.nextDirectionChange;
			savedFacing = sMAI.facing;

			// flipX
			if (sMAI.flipSpriteX_OnDirectionChange) {
				savedFlipX = spRend.flipX;
			} 

			// flipY
			if (sMAI.flipSpriteY_OnDirectionChange) {
				savedFlipY = spRend.flipY;
			}
		} else {
			// if attacked, respawn enemy after short time
			timeSinceDespawn += Time.deltaTime;

			// The flag queues a single Invoke per despawn instead of one per frame; respawnHost
			// clears it.
			if (!respawnTriggered) {
				respawnTriggered = true;
				Invoke ("respawnHost", timeUntilRespawn);
			}
		}
	}

	void respawnHost(){
		platformHost = Instantiate (prefabToSpawn,
			                         lastPositionOfHost, Quaternion.identity);

		sMAI = platformHost.GetComponent<Simple_2D_Movement_AI> ();
		spRend = platformHost.GetComponent<SpriteRenderer> ();

		// flipX
		if (sMAI.flipSpriteX_OnDirectionChange) {
			spRend.flipX = savedFlipX;
		} 

		// flipY
		if (sMAI.flipSpriteY_OnDirectionChange) {
			spRend.flipY = savedFlipY;
		}

		// This shifts the pending direction change by the time the host was gone. For example, a
		// saved 5.0 plus 2.1 s despawned gives 7.1.
		sMAI.nextDirectionChange = savedNextDirectionChange + timeSinceDespawn;

		sMAI.facing = savedFacing;
		sMAI.maxSpeed = savedMaxSpeed;
		sMAI.directionChangeRate = savedDirectionChangeRate;

		respawnTriggered = false;
		timeSinceDespawn = 0f;
	}
}
