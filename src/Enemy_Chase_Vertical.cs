/*
 * A chaser that rescans for targets every checkRate seconds and aims in full 3D. Between scans it
 * keeps pushing along the last direction and turning toward the last rotation. With haltOnLost
 * set, its velocity is zeroed whenever the last scan found nothing.
 */
using UnityEngine;

public class Enemy_Chase_Vertical : MonoBehaviour {

	public float checkRate = 0.1f;
	public float detectionRadius = 5;
	public LayerMask detectionLayer;
	public float speed = 2;
	public float damping = 2;

	private Transform myTransform;
	private Collider[] hitColliders;
	private float nextCheck;

	private Rigidbody rb;

	private Vector3 direction;
	private Vector3 facing;
	private float savedVelocityY;
	public float checkHeightAdjustment;
	private Quaternion rotation;

	private bool lostPlayer;
	public bool haltOnLost;

	// Use this for initialization
	void Start () {
		rb = GetComponentInChildren<Rigidbody> ();
		myTransform = transform;
	}

	void FixedUpdate () {
		
		
		CheckIfPlayerInRange();


	}
	void CheckIfPlayerInRange(){
		
		if (Time.time > nextCheck) {
			// lostPlayer is cleared only by a hit and keeps that value until the next scan.
			lostPlayer = true;
			nextCheck = Time.time + checkRate;
			hitColliders = Physics.OverlapSphere (myTransform.position, detectionRadius, detectionLayer);
			if (hitColliders.Length > 0) {
				lostPlayer = false;
				direction = (hitColliders [0].transform.position - myTransform.position).normalized * speed;
				// Lowering the target by checkHeightAdjustment tilts the facing; the force still
				// aims at the collider's real position.
				Vector3 target = new Vector3 (hitColliders [0].transform.position.x, transform.position.y - checkHeightAdjustment, hitColliders [0].transform.position.z);
				rotation = Quaternion.LookRotation (target - transform.position);
			}
		}	

		// Without haltOnLost, force along the last direction continues after the target leaves
		// range; before the first sighting that direction is zero.
		if (haltOnLost && lostPlayer) {rb.velocity = Vector3.zero;}
		if (haltOnLost && !lostPlayer) {rb.AddForce (direction, ForceMode.Acceleration);}
		if (!haltOnLost) {rb.AddForce (direction, ForceMode.Acceleration);}

		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);

	}


}
