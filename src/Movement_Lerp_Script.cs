/*
 * Moves a Rigidbody back and forth. timer swings between 1 and -1 by speed each fixed step, and at
 * each end the velocity is cleared and the move forces are applied as a relative velocity change,
 * reversed on the return.
 */
using UnityEngine;

public class Movement_Lerp_Script : MonoBehaviour
{
	[Header("Speed must be less than 1 for oscillation")]
	public float speed = 1f;

	private Rigidbody rb;
	public int facing = 1;
	
	public float timer;

	public float moveForceX;
	public float moveForceY;
	public float moveForceZ;


	void Start()
	{
		rb = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		if (timer >= 1f)
		{
			facing = -1;
			rb.velocity = Vector3.zero;
			rb.AddRelativeForce(moveForceX, moveForceY, moveForceZ, ForceMode.VelocityChange);
		}

		if (timer <= -1f)
		{
			facing = 1;
			rb.velocity = Vector3.zero;
			rb.AddRelativeForce(-moveForceX, -moveForceY, -moveForceZ, ForceMode.VelocityChange);
		}

		// With speed 0.02 the first push comes after about 50 steps, and later reversals come
		// about 100 steps apart.
		timer += (facing * speed);
	}
}
