/*
 * Holds a platform frozen until the player enters its trigger; 0.3 seconds later the platform
 * falls under gravity, moving only vertically. Once the player leaves, gravity turns off.
 */
using UnityEngine;

public class DelayedUnfreezeScript : MonoBehaviour {

	private float fireRate = 0.3f;
	private float nextFire;
	private Rigidbody rb;
	private bool activated;
	private Vector3 initialPosition;
	private Vector3 fudger;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
		initialPosition = transform.position;
		fudger = new Vector3 (0.01f, 0.05f, 0.01f);
	}
	
	// Update is called once per frame
	void Update () {

		if (activated) {
			// While active, constraints and gravity are re-applied every 0.3 seconds.
			if (Time.time > nextFire) {
				rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

				nextFire = Time.time + fireRate;		
				rb.useGravity = true;
			}
		}

		// Within 0.05 of the start height, for example 10.03 against 10, the platform snaps back
		// and freezes completely.
		if (transform.position.y > initialPosition.y - fudger.y &&
			transform.position.y < initialPosition.y + fudger.y &&
			activated == false)
		{
			transform.position = initialPosition;
			rb.constraints = RigidbodyConstraints.FreezeAll;
		}

		// Turning gravity off does not stop the body, so it keeps its current velocity.
		if (activated == false) {
			rb.useGravity = false;
		}

	}
		
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") {
			// Re-entering while already active does not restart the delay.
			if (activated == false) {
				activated = true;
				nextFire = Time.time + fireRate;
			}
		}	
	}

	void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "Player") {
			if (activated == true) {
				activated = false;
			}
		}
	}

}
