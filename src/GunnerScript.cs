/*
 * Drives a wandering enemy that picks one of eight compass directions at random and fires
 * three-shot bursts the same way. Start schedules SetDirection and FireRepeater on the same random
 * start delay and repeat interval. SetDirection stops the body and stores a direction code from 1
 * to 8, which both Update and FireBullet read. Update plays the matching walk clip, pushes the
 * Rigidbody that way every frame and then caps horizontal speed. FireBullet turns the same code
 * into a spawn point, a yaw and a launch impulse.
 */
using UnityEngine;

 public class GunnerScript : MonoBehaviour {
private Rigidbody rb;
private Animator anim;
/// <summary>
/// Direction code: 0 until the first SetDirection call, then 1 to 8, going S, SW, W, NW, N, NE, E,
/// SE.
/// </summary>
private int randomDirectionNumber;
public float checkRate;
private float nextCheck, startOffset, repeatOffset;
public float movementForce;
public float maxSpeed;
private float saveVelocityY;
public GameObject bullet;
public float bulletForce;
private float height = 1.0f;
private Transform myTransform;

	// Use this for initialization
	void Start () {
		anim = GetComponentInChildren<Animator>();
		rb = GetComponent<Rigidbody>();
		// The random start delay and the 0.9 to 1.1 s period spread several gunners so that they
		// turn and fire out of step.
		startOffset = Random.Range(0.0f, 1.0f);
		repeatOffset = Random.Range(0.9f, 1.1f);
		InvokeRepeating("SetDirection", startOffset, repeatOffset);
		InvokeRepeating("FireRepeater", startOffset, repeatOffset);
	}
	
	// Update is called once per frame
	void Update () {

		// Each branch adds an impulse every frame along world X/Z, and diagonals push on both
		// axes. The clamp below keeps the speed within maxSpeed. A code of 0 matches no branch, so
		// the gunner stands still.
		if (randomDirectionNumber == 1) {
			anim.Play("WalkS");
			rb.AddForce(0.0f, 0.0f, -movementForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 2) {
			anim.Play("WalkSW");
			rb.AddForce(-movementForce, 0.0f, -movementForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 3) {
			anim.Play("WalkW");
			rb.AddForce(-movementForce, 0.0f, 0.0f, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 4) {
			anim.Play("WalkNW");
			rb.AddForce(-movementForce, 0.0f, movementForce, ForceMode.Impulse);  
		}

		if (randomDirectionNumber == 5) {
			anim.Play("WalkN");
			rb.AddForce(0.0f, 0.0f, movementForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 6) {
			anim.Play("WalkNE");
			rb.AddForce(movementForce, 0.0f, movementForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 7) {
			anim.Play("WalkE");
			rb.AddForce(movementForce, 0.0f, 0.0f, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 8) {
			anim.Play("WalkSE");
			rb.AddForce(movementForce, 0.0f, -movementForce, ForceMode.Impulse);
		}
		// Only horizontal speed is capped, and gravity's Y speed is put back afterwards. For
		// example, velocity (3, -2, 4) with maxSpeed 2.5 has horizontal length 5, which scales to
		// (1.5, 0, 2), and then Y becomes -2 again.
		saveVelocityY = rb.velocity.y;
		rb.velocity = Vector3.ClampMagnitude(new Vector3(rb.velocity.x, 0f, rb.velocity.z), maxSpeed);
		rb.velocity = new Vector3(rb.velocity.x, saveVelocityY, rb.velocity.z);
	}

	void SetDirection() {
	// This zeroes all three axes, falling speed included, so the new direction starts from rest.
	rb.velocity = Vector3.zero;
	// The integer overload of Random.Range excludes its upper bound, so this gives 1 to 8.
	randomDirectionNumber = Random.Range(1,9);
	}

	/// <summary>
	/// Spawn points are local offsets passed through TransformPoint, so they follow the gunner's
	/// rotation and scale. The impulse is in world axes, and the yaw matches the direction (180 is
	/// -Z, 270 is -X). The bullet prefab must carry a Rigidbody. With code 0 no bullet is made.
	/// </summary>
	void FireBullet() {
	myTransform = this.transform;
		if (randomDirectionNumber == 1) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(-0.2f, height, -0.8f), Quaternion.Euler(0.0f, 180.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(0.0f, 0.0f, -bulletForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 2) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(-1.0f, height, -0.4f), Quaternion.Euler(0.0f, 225.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(-bulletForce, 0.0f, -bulletForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 3) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(-1.0f, height, 0.4f), Quaternion.Euler(0.0f, 270.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(-bulletForce, 0.0f, 0.0f, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 4) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(-0.7f, height, 1.2f), Quaternion.Euler(0.0f, 315.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(-bulletForce, 0.0f, bulletForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 5) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(0.2f, height, 1.4f), Quaternion.identity);
      Projectile.GetComponent<Rigidbody>().AddForce(0.0f, 0.0f, bulletForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 6) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(0.9f, height, 0.9f), Quaternion.Euler(0.0f, 45.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(bulletForce, 0.0f, bulletForce, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 7) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(1.1f, height, 0.0f), Quaternion.Euler(0.0f, 90.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(bulletForce, 0.0f, 0.0f, ForceMode.Impulse);
		}

		if (randomDirectionNumber == 8) {
      GameObject Projectile = Instantiate(bullet, myTransform.TransformPoint(0.6f, height, -0.6f), Quaternion.Euler(0.0f, 135.0f, 0.0f));
      Projectile.GetComponent<Rigidbody>().AddForce(bulletForce, 0.0f, -bulletForce, ForceMode.Impulse);
		}

	}

	/// <summary>
	/// This fires three bullets at 0, 0.2 and 0.4 s. Each one reads randomDirectionNumber when it
	/// fires, not when the burst began.
	/// </summary>
	void FireRepeater() {
	FireBullet();
	Invoke("FireBullet", 0.2f);
	Invoke("FireBullet", 0.4f);
	}
}
