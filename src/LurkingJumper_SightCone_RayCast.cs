/*
 * Turns a patrolling or wandering NavMesh enemy into a chaser when the player is inside its
 * trigger and in line of sight. On trigger entry or stay, it casts a ray from the parent, raised
 * by rayHeight, and checks whether the first thing hit carries Check_If_Grounded. If so, it
 * disables the patrol or wander script, enables Navmesh_Chase, speeds up the animator and switches
 * the agent to chaseSpeed. A one-second Timer counts seconds since the last sighting in resetTime.
 */
using UnityEngine;
using UnityEngine.AI;

public class LurkingJumper_SightCone_RayCast : MonoBehaviour
{
	Animator anim;
	public float patrolSpeed;
	public float rayHeight = 1f;
	public float timeUntilReset = 10f;
	public float chaseSpeed = 4f;
	public LayerMask raycastLayerMask;
	int resetTime;
	NavMeshAgent agent;
	float lerpDuration;
	public float speedRandomizationAmount;
	float randomOffset;
	bool moveSpriteUpBool;
	float spriteChasePosition;
	float spriteLurkPosition = -2.15f;
	public GameObject mySprite;
	float mySpriteY;

	// Use this for initialization
	void Start ()
	{
		agent = GetComponentInParent<NavMeshAgent> ();
		agent.speed = patrolSpeed;
		InvokeRepeating ("Timer", 0f, 1f);
		if (transform.parent.gameObject.GetComponentInChildren<Animator> ()) {
			anim = transform.parent.gameObject.GetComponentInChildren<Animator> ();
		}
	}

	void OnTriggerStay (Collider other)
	{
		if (other.tag == "Player") {
			Vector3 origin = transform.parent.position;
			Vector3 direction = other.transform.position - origin;

			Debug.DrawRay (transform.parent.position + new Vector3 (0, rayHeight, 0), direction * 10f, Color.green);

			RaycastHit hit;
			// The ray stops at the first collider on raycastLayerMask within 10 units, so a wall on
			// those layers between the enemy and the player blocks the sighting.
			if (Physics.Raycast (transform.parent.position + new Vector3 (0, rayHeight, 0), direction, out hit, 10f, raycastLayerMask)) {
				if (hit.collider.gameObject.GetComponent<Check_If_Grounded> ()) {
					if (anim) {
						anim.speed = 1.5f;
					}
					// NodePatrolScript_SelfToggling takes priority; Navmesh_Wander_Script is disabled only when no
					// NodePatrolScript_SelfToggling is found in the parents.
					if (transform.GetComponentInParent<NodePatrolScript_SelfToggling> ()) {
						transform.GetComponentInParent<NodePatrolScript_SelfToggling> ().enabled = false;
						}
					else if (transform.GetComponentInParent<Navmesh_Wander_Script> ()) {
						transform.GetComponentInParent<Navmesh_Wander_Script> ().enabled = false;
						}
					transform.GetComponentInParent<Navmesh_Chase> ().enabled = true;
					resetTime = 0;
					// Only the first sighting changes the speed. Approximately avoids an exact
					// float comparison, and once the agent is at chaseSpeed, later sightings leave
					// it alone.
					if (Mathf.Approximately (agent.speed, patrolSpeed)) {
						agent.speed = chaseSpeed;
					}

				} 
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			Vector3 origin = transform.parent.position;
			Vector3 direction = other.transform.position - origin;

			Debug.DrawRay (transform.parent.position + new Vector3 (0, rayHeight, 0), direction * 10f, Color.green);

			RaycastHit hit;
			if (Physics.Raycast (transform.parent.position + new Vector3 (0, rayHeight, 0), direction, out hit, 10f, raycastLayerMask)) {
				if (hit.collider.gameObject.GetComponent<Check_If_Grounded> ()) {
					if (anim) {
						anim.speed = 1.5f;
					}
					if (transform.GetComponentInParent<NodePatrolScript_SelfToggling> ()) {
						transform.GetComponentInParent<NodePatrolScript_SelfToggling> ().enabled = false;
						}
					else if (transform.GetComponentInParent<Navmesh_Wander_Script> ()) {
						transform.GetComponentInParent<Navmesh_Wander_Script> ().enabled = false;
						}
					transform.GetComponentInParent<Navmesh_Chase> ().enabled = true;
					resetTime = 0;
					if (Mathf.Approximately (agent.speed, patrolSpeed)) {
						agent.speed = chaseSpeed;
					}

				} 
			}
		}
	}

	void Timer ()
	{
		resetTime += 1;
	}

	void OnDisable ()
	{
		CancelInvoke ();	
	}

	void FixedUpdate ()
	{
		if (lerpDuration < 1f && moveSpriteUpBool) {
			// Raises the sprite from -2.15 to spriteChasePosition over 100 fixed steps, which
			// takes about 2 seconds at Unity's default 0.02 s step.
			lerpDuration += 0.01f;
			mySpriteY = Mathf.Lerp (spriteLurkPosition, spriteChasePosition, lerpDuration);
			mySprite.transform.localPosition = new Vector3 (0, mySpriteY, 0);
		}
	}
}
