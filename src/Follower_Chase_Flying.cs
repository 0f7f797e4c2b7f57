using UnityEngine;
using UnityEngine.AI;

public class Follower_Chase_Flying : MonoBehaviour {

	// NavMeshAgent component
	private NavMeshAgent agent;

	//We need the enemy transform, the player (or patrol point) layer, and a minimum distance distance 
	public LayerMask detectionLayer;

	public float checkHeightAdjustment;

	private Transform myTransform;
	Collider[] hitColliders;
	float checkRate = 1f;
	float nextCheck;  //This stores the next time we should check we can see, it means we don't do it every single update, and you can set the rate

	public float detectionRadius = 5f;

	Rigidbody rb;
	Vector3 direction;
	Vector3 facing;
	float savedVelocityY;
	float startDelayTimer;
	float boostTimer;

	public float speed = 2f;
	public float damping = 2f;

	Quaternion rotation;

	Navmesh_Chase_Follower ncf;
	Follower_CheckIfGrounded fcig;

	void OnEnable(){
		fcig = GetComponent<Follower_CheckIfGrounded>();

		startDelayTimer = 0f;

		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<CapsuleCollider>().enabled = true;

		ncf = GetComponent<Navmesh_Chase_Follower> ();

		rb = GetComponentInChildren<Rigidbody> ();

		myTransform = transform; //Cache the transform for quicker reference
		rotation = transform.rotation;

		agent = GetComponent<NavMeshAgent> ();

		rb.AddForce (0f, 10f, 0f, ForceMode.Impulse);
	}

	void FixedUpdate () {
		startDelayTimer += 0.1f;

		NavMeshHit hit;

		if (startDelayTimer > 1f) {			
			CheckIfPlayerInRange ();

			if (Time.time > nextCheck) {
				if (NavMesh.SamplePosition (transform.position, out hit, 0.5f, NavMesh.AllAreas)) {

					ncf.enabled = true;
					this.enabled = false;

					ReEnableNavMeshScript ();
				}
				nextCheck = Time.time + checkRate;
			}
		}
	}

	void CheckIfPlayerInRange(){
		// when enemy is grounded, the nav mesh script (the ncf) is re-enabled and this script disables itself

		hitColliders = Physics.OverlapSphere (myTransform.position, detectionRadius, detectionLayer);

		if (hitColliders.Length > 0) {
			direction = ((new Vector3(hitColliders[0].transform.position.x, hitColliders[0].transform.position.y + checkHeightAdjustment, hitColliders[0].transform.position.z)) - myTransform.position).normalized * speed;

			//FACING
			Vector3 pos = new Vector3 (hitColliders [0].transform.position.x, transform.position.y, hitColliders [0].transform.position.z);

			if (pos - transform.position != Vector3.zero) {
				rotation = Quaternion.LookRotation (pos - transform.position);
			}
		}

		rb.AddForce(direction, ForceMode.VelocityChange);

		// if way far away...
		float distanceFromTarget = hitColliders.Length > 0
			? Vector3.Distance(hitColliders [0].transform.position, transform.position)
			: 0f;
		if (distanceFromTarget > 10f) {

			boostTimer += 0.1f;

			if (boostTimer > 1f) {
				rb.AddForce (0, 10f, 0, ForceMode.VelocityChange);
				boostTimer = -15f;
			}
		}

		transform.rotation = rotation;
	}

	void ReEnableNavMeshScript(){
		if (fcig.isGrounded_Follower) { // isGrounded only
			ncf.enabled = true;
			GetComponent<CapsuleCollider>().enabled = false;
			this.enabled = false;
		}
	}
}
