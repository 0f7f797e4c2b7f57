/*
 * Builds a trailing target point for a follower behind a moving rigidbody. While X or Z speed
 * exceeds minimumVelocity, the position is sampled, lowered by height, and a second sample follows
 * half a second later. followerPosition1 receives the older sample, but only when the two samples
 * differ enough horizontally.
 */
using UnityEngine;

public class FollowerPositionsCreator : MonoBehaviour {

	Transform[] listOfPositions;

	public Vector3 followerPosition1;

	float delayedPosition1_x;
	float delayedPosition1_y;
	float delayedPosition1_z;

	float delayedPosition2_x;
	float delayedPosition2_y;
	float delayedPosition2_z;

	float height = 1f;
	float minimumVelocity = 0.5f;

	float minimumDistance = 0.2f;

	Rigidbody rb;

	void Start(){
		rb = GetComponent<Rigidbody> ();
	}

	void Update () {

		if (Mathf.Abs(rb.velocity.x) > minimumVelocity || Mathf.Abs(rb.velocity.z) > minimumVelocity) {
			// Each qualifying frame queues another call, so samples stop about 1.5 s after the
			// body slows.
			Invoke ("SetPosition", 1f);
		}
	}

	void SetPosition(){
		delayedPosition1_x = transform.position.x;
		delayedPosition1_y = transform.position.y - height;
		delayedPosition1_z = transform.position.z;

		Invoke ("SetPosition2", 0.5f);
	}

	void SetPosition2(){
		delayedPosition2_x = delayedPosition1_x;
		delayedPosition2_y = delayedPosition1_y;
		delayedPosition2_z = delayedPosition1_z;

		// update 1 for next go round
		delayedPosition1_x = transform.position.x;
		delayedPosition1_y = transform.position.y - height;
		delayedPosition1_z = transform.position.z;

		// check to see if they aren't too close together
		if (Mathf.Abs(delayedPosition1_x - delayedPosition2_x) >=
			minimumDistance || Mathf.Abs(delayedPosition1_z - delayedPosition2_z) >= minimumDistance ){

			// if true, set value
			followerPosition1 = new Vector3 (delayedPosition2_x, delayedPosition2_y, delayedPosition2_z);
		}
	}
}
