/*
 * Each physics step, looks for colliders on detectionLayer within detectionRadius. It accelerates
 * toward the first one found, or away from it when flee is set, and turns toward it on the
 * horizontal plane. initialSpeed keeps the speed set at start.
 */
using UnityEngine;

public class Enemy_Chase : MonoBehaviour {

	public float detectionRadius = 5;
	public LayerMask detectionLayer;
	public float speed = 2;
	public bool flee;
	public float damping = 2;
	 

	private Transform myTransform;
	private Collider[] hitColliders;
	private Rigidbody rb;

	private Vector3 direction;
	private Vector3 facing;
	[HideInInspector]
	public float initialSpeed;
	private float savedVelocityY;
	private Quaternion rotation;
	private int fleeInt = 1;


	// Use this for initialization
	void Start () {

		initialSpeed = speed;
		rb = GetComponent<Rigidbody> ();
		myTransform = transform;
		
	}
	
	void FixedUpdate () {
		if (flee) {
			// fleeInt flips only the sign of the force; the facing still points at the target.
			fleeInt = -1;
		} else {
			fleeInt = 1;
		}
		CheckIfPlayerInRange();


	}

	void CheckIfPlayerInRange(){
		
			hitColliders = Physics.OverlapSphere (myTransform.position, detectionRadius, detectionLayer);
		
			if (hitColliders.Length > 0) {
				// Only the first collider OverlapSphere returns is used; nothing here sorts by
				// distance.
				direction = (hitColliders [0].transform.position - myTransform.position).normalized * speed * fleeInt;


				Vector3 target = new Vector3 (hitColliders [0].transform.position.x, transform.position.y, hitColliders [0].transform.position.z);

				// LookAt turns the object instantly, so the Slerp that follows starts out already
				// facing the target.
				transform.LookAt (target);

				rotation = Quaternion.LookRotation (target-transform.position);

				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);

				// The upward force depends on world height: with direction.y 0 at height 4, it is
				// 2.
				rb.AddForce (direction.x, (direction.y+transform.position.y)/2, direction.z, ForceMode.Acceleration);

		}				
	}
		

	}
