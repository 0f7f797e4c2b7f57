/*
 * Pushes a Rigidbody2D back and forth along one axis and reverses every directionChangeRate
 * seconds, with an option to mirror the sprite on each reversal. FixedUpdate picks the direction
 * and Move turns it into force on every physics step.
 */
using UnityEngine;

public class Simple_2D_Movement_AI : MonoBehaviour {

	[HideInInspector]

	public float nextDirectionChange;

	public float directionChangeRate = 3f;

	public float speed = 1f;
	public float maxSpeed;

	public int facing = 1;

	public float boostY = 1f;

	public string axis = "x";

	private float savedVelocityY;

	public bool flipSpriteX_OnDirectionChange = true;

	private Rigidbody2D rb;

	public bool flipSpriteY_OnDirectionChange;
	private SpriteRenderer spRend;

	void Start ()
	{
		spRend = GetComponent <SpriteRenderer>();
		rb = GetComponent <Rigidbody2D> ();





	}
	
	void FixedUpdate ()
	{

		if (Time.time > nextDirectionChange) {


			// facing stays 1 or -1 as long as it starts that way, and it sets the sign of the
			// force in Move.
			facing *= -1;



	
			nextDirectionChange = Time.time + directionChangeRate;

			if (flipSpriteX_OnDirectionChange) {
				spRend.flipX = !spRend.flipX;
			}

			if (flipSpriteY_OnDirectionChange) {
				spRend.flipY = !spRend.flipY;
			}

		}



		Move ();
		
	}

	void Move ()
	{



		if (axis == "x") {

			rb.AddForce (new Vector2 (speed * facing, boostY), ForceMode2D.Force);

			// For axis "x" the vertical velocity is read before the clamp and written back after
			// it, so only x is held within plus or minus maxSpeed.
			savedVelocityY = GetComponent <Rigidbody2D>().velocity.y;

			rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);

			rb.velocity = new Vector2 (rb.velocity.x, savedVelocityY);


		}

		// Any other axis string gets only the else branch.
		else if (axis == "y") {

			rb.AddForce (new Vector2 (0, speed * facing), ForceMode2D.Force);

			rb.velocity = new Vector2 (rb.velocity.x, Mathf.Clamp (rb.velocity.y, -maxSpeed, maxSpeed));

		} else {

			rb.AddForce (new Vector2 (speed * facing, 0), ForceMode2D.Force);



		}



	}
}
