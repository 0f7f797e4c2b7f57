/*
 * Turns a patrolling NavMesh enemy into a chaser when its trigger volume holds the Player and a
 * ray reaches them with nothing in between. The script sits on a child object, and its parent
 * holds the NavMeshAgent, the patrol or wander component, Navmesh_Chase and an Animator in its
 * children. On a sighting, patrol is disabled, chase is enabled, the animator speeds up and the
 * agent moves from patrol speed to chase speed. A once-a-second Timer counts resetTime up, and
 * each sighting sets it back to zero.
 */
using UnityEngine;

public class SightCone_RayCast : MonoBehaviour
{
	
	private Animator anim;
	public float patrolSpeed;
	public LayerMask raycastLayerMask;
	private int resetTime;
	private UnityEngine.AI.NavMeshAgent agent;
	public float rayHeight = 1f;
	public float timeUntilReset = 10f;
	public float chaseSpeed = 4f;

	void Start ()
	{
		// GetComponentInParent also searches this object itself, so the agent may sit here or on
		// an ancestor.
		agent = GetComponentInParent <UnityEngine.AI.NavMeshAgent> ();
		agent.speed = patrolSpeed;
		InvokeRepeating ("Timer", 0, 1);
		// This reads transform.parent directly, so the script needs a parent object.
		if (transform.parent.gameObject.GetComponentInChildren<Animator> ()) {
			anim = transform.parent.gameObject.GetComponentInChildren<Animator> ();
		}
	
	}

	void OnTriggerStay (Collider other)
	{
		if (other.tag == "Player") {

			Vector3 positionOne = transform.parent.position;
			Vector3 positionTwo = other.transform.position;

			Vector3 myVector = positionTwo - positionOne;

			Debug.DrawRay (transform.parent.position + new Vector3 (0, rayHeight, 0), myVector * 10, Color.green);

			RaycastHit hit;
			// The ray starts rayHeight above the parent's pivot and aims at the player's pivot.
			// Only the first collider on raycastLayerMask within 10 units counts, so anything on
			// those layers in between blocks the sighting.
			if (Physics.Raycast (transform.parent.position + new Vector3 (0, rayHeight, 0), myVector, out hit, 10f, raycastLayerMask)) {

				// The sighting counts only when the first hit carries Check_If_Grounded.
				if (hit.collider.gameObject.GetComponent<Check_If_Grounded> ()) {

					if (anim) {
						anim.speed = 1.5f;
					}

					// NodePatrolScript_SelfToggling is checked first, and Navmesh_Wander_Script is disabled only
					// when no NodePatrolScript_SelfToggling is found.
					if (GetComponentInParent<NodePatrolScript_SelfToggling> ()) {
						GetComponentInParent<NodePatrolScript_SelfToggling> ().enabled = false;
					} else if (GetComponentInParent<Navmesh_Wander_Script> ()) {
						GetComponentInParent<Navmesh_Wander_Script> ().enabled = false;
					}

					GetComponentInParent<Navmesh_Chase> ().enabled = true;
					resetTime = 0;

					// Speed changes only while it still equals patrolSpeed, so a speed set
					// elsewhere during the chase is kept.
					if (Mathf.Approximately (agent.speed, patrolSpeed)) {
						agent.speed = chaseSpeed;
					}
				}
			}
		}
	}

	/// <summary>
	/// This repeats the OnTriggerStay check so that a sighting also registers on the first step of
	/// contact.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {

			Vector3 positionOne = transform.parent.position;
			Vector3 positionTwo = other.transform.position;

			Vector3 myVector = positionTwo - positionOne;

			Debug.DrawRay (transform.parent.position + new Vector3 (0, rayHeight, 0), myVector * 10, Color.green);

			RaycastHit hit;
			if (Physics.Raycast (transform.parent.position + new Vector3 (0, rayHeight, 0), myVector, out hit, 10f, raycastLayerMask)) {

				if (hit.collider.gameObject.GetComponent<Check_If_Grounded> ()) {

					if (anim) {
						anim.speed = 1.5f;
					}

					if (GetComponentInParent<NodePatrolScript_SelfToggling> ()) {
						GetComponentInParent<NodePatrolScript_SelfToggling> ().enabled = false;
					} else if (GetComponentInParent<Navmesh_Wander_Script> ()) {
						GetComponentInParent<Navmesh_Wander_Script> ().enabled = false;
					}

					
					
					GetComponentInParent<Navmesh_Chase> ().enabled = true;
					
					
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
		resetTime ++;
		
	}
	
	void OnDisable ()
	{
		// Stops the repeating Timer call that Start scheduled.
		CancelInvoke ();
	}
}
