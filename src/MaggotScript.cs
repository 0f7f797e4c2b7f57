/*
 * Moves a critter left and right within maxRange of where it was enabled. It picks a new random
 * move every 1 to 3 seconds and drives the animator's FacingNumber and Idle values.
 */
using UnityEngine;

public class MaggotScript : MonoBehaviour
{
	public float speedNumber = 1f;
	public float maxRange = 1f;
	public string eastWalkClip, westWalkClip, eastIdleClip, westIdleClip;
	Animator anim;
	int directionNumber = 1;
	float maxEast, maxWest;
	Rigidbody rb;
	bool facingEast;
	public bool awakeMode;

	void OnEnable ()
	{
		rb = GetComponent<Rigidbody> ();
		anim = GetComponentInChildren<Animator> ();
		// Random.Range with ints excludes the top value, so the repeat interval is 1, 2 or 3
		// seconds and stays fixed until the object is re-enabled.
		InvokeRepeating ("SetMovement", 0f, Random.Range (1, 4));
		maxWest = transform.position.x - maxRange;
		maxEast = transform.position.x + maxRange;
	}

	void FixedUpdate ()
	{
		if (!awakeMode) {
			directionNumber = 5;
		}

		// The edge clamps run after the sleep check, so even a non-awake critter past an edge is
		// pushed back for that step.
		if (transform.position.x < maxWest) {
			directionNumber = 1;
			transform.position = new Vector3 (maxWest, transform.position.y, transform.position.z);
		}
		if (transform.position.x > maxEast) {
			directionNumber = 3;
			transform.position = new Vector3 (maxEast, transform.position.y, transform.position.z);
		}

		if (directionNumber == 1 || directionNumber == 2) {
			anim.SetFloat ("FacingNumber", 1f);
			anim.SetFloat ("Idle", 0f);
			rb.velocity = new Vector3 (1f * speedNumber, rb.velocity.y, rb.velocity.z);
		}
		if (directionNumber == 3 || directionNumber == 4) {
			anim.SetFloat ("FacingNumber", 2f);
			anim.SetFloat ("Idle", 0f);
			rb.velocity = new Vector3 (-1f * speedNumber, rb.velocity.y, rb.velocity.z);
		}

		if (directionNumber == 5) {
			anim.SetFloat ("Idle", 1f);
			rb.velocity = new Vector3 (0f, 0f, 0f);
		}
	}

	void SetMovement ()
	{
		// Picks a value from 1 to 5: 1-2 go east, 3-4 go west and 5 idles, giving 40/40/20 odds.
		directionNumber = Random.Range (1, 6);
	}

	void OnDisable ()
	{
		CancelInvoke ();
	}
}
