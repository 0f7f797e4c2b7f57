/*
 * Sets isGrounded_Follower on each physics step by checking a sphere below the capsule against
 * myLayerMask while ignoring triggers. OnEnable caches the sphere's size and offset, and
 * OnDrawGizmos draws the same sphere in red.
 */
using UnityEngine;
using UnityEngine.AI;

public class Follower_CheckIfGrounded : MonoBehaviour {

	public bool isGrounded_Follower;

	float radius;

	Vector3 pos;

	Vector3 capsuleStart;
	Vector3 capsuleEnd;

	CapsuleCollider capsule;
	float bottom;

	public LayerMask myLayerMask;

	void GroundCheck() {
		//Pos
		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);

		// Check if grounded
		isGrounded_Follower = Physics.CheckSphere(pos, radius, myLayerMask, QueryTriggerInteraction.Ignore);
	}

	void OnDrawGizmos() {
		capsule = GetComponent<CapsuleCollider>();
		radius = GetComponent<CapsuleCollider>().radius * 1.5f;

		//Pos
		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(pos, radius);
	}

	void OnEnable() {
		capsule = GetComponent<CapsuleCollider>();
		radius = GetComponent<CapsuleCollider>().radius * 1.5f;
		// For example, height 2 and radius 0.5 place a sphere of radius 0.75 one unit below the
		// transform.
		bottom = capsule.height / 2f;

		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
	}

	void FixedUpdate() {
		GroundCheck ();
	}
}
