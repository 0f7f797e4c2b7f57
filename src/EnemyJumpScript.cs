/*
 * Makes an object hop, using a ground probe that runs on a timer. Awake caches the capsule and a
 * probe radius of 0.8 times the capsule radius. Start then runs GroundCheck every 0.1 s, which
 * tests a sphere 0.6 below the capsule against myLayerMask. A grounded check flips jumpForce
 * between its base and double value, then jumps. Staying airborne past maximumTimeWithoutJumping
 * gives a jump at triple force. Each jump also retunes a radial projectile component on the same
 * object, if one is present. FixedUpdate adds an optional random horizontal push and caps
 * horizontal speed.
 */
using UnityEngine;

public class EnemyJumpScript : MonoBehaviour {
	private	Rigidbody rb;
	private  Animator anim;
	private float radius;
	private  Vector3 pos;
	private  CapsuleCollider capsule;
	public LayerMask myLayerMask;
	private  float timeSinceJump;
	public  bool randomBumpOn;
    [HideInInspector]
	public bool		bottomHit;
	public bool animated = true;
	public float maximumTimeWithoutJumping = 4f;
	public float	jumpForce = 5f;
	private float	bottom = 0.6f;
	private bool	doThisOnce;
	private float	randomAmount = 8f;
	private float	nextRandom = 3f;
	private float	randomX;
	private float	randomZ;
	public float	maxHorizontalSpeed = 2f;
	private int		randomTimer;
	private int		randomOnOff;
	private float initialJumpForce;

	void Start() {
		initialJumpForce = jumpForce;
		rb = GetComponent<Rigidbody>();
		anim = GetComponentInChildren<Animator>();
		InvokeRepeating("GroundCheck", 1f, 0.1f);
		// The int range gives -3 to 2, and nextRandom is 3, so the first random pick comes after 1
		// to 6 jumps.
		randomTimer = Random.Range(-3, 3);
	}

	void Jump() {
		timeSinceJump = 0f;
		rb.AddForce(0f, jumpForce, 0f, ForceMode.Impulse);
		if (animated) {
			anim.Play("JumperTest", 0, 0f);
		}
		if (randomBumpOn) {
			randomTimer += 1;
			if (randomTimer >= nextRandom) {
				SetRandomAmount();
				randomTimer = 0;
			}
		}
	}

	void SetRandomAmount() {
		randomX = Random.Range(-randomAmount, randomAmount);
		randomZ = Random.Range(-randomAmount, randomAmount);
		randomOnOff = Random.Range(0, 2);
	}

	void FixedUpdate() {
		// This grows by 0.01 per physics step, not by elapsed time, so the default limit of 4
		// means 400 steps.
		timeSinceJump += 0.01f;
		if (randomBumpOn && randomOnOff == 1) {
			rb.AddForce(randomX, 0f, randomZ, ForceMode.Acceleration);
		}
		ClampHorizontalVelocity();
	}

	 float saveVelocityY;

	void ClampHorizontalVelocity() {
		saveVelocityY = rb.velocity.y;
		// Y is zeroed before clamping so only horizontal speed counts: (3, 5, 4) with a max of 2
		// becomes (1.2, 5, 1.6) once y is restored.
		rb.velocity = Vector3.ClampMagnitude(new Vector3(rb.velocity.x, 0f, rb.velocity.z), maxHorizontalSpeed);
		rb.velocity = new Vector3(rb.velocity.x, saveVelocityY, rb.velocity.z);
	}

	void SetJumpHeight() {
		if (jumpForce == initialJumpForce) {
			jumpForce = initialJumpForce * 2f;
		} else {
			jumpForce = initialJumpForce;
		}
	}

	void GroundCheck() {
		bottomHit = false;
		pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
		bottomHit = Physics.CheckSphere(pos, radius, myLayerMask);
		if (bottomHit) {
			doThisOnce = true;
			SetJumpHeight();
		}
		// This is checked after SetJumpHeight, so when airborne the triple force wins; the next
		// grounded check sees a non-base value and resets it to base.
		if (timeSinceJump >= maximumTimeWithoutJumping && bottomHit == false) {
			doThisOnce = true;
			jumpForce = initialJumpForce * 3f;
		}

		if (doThisOnce) {
			doThisOnce = false;
			Jump();
			if (GetComponent<LD40_2D_RadialProjectilesScript>()) {
				// Base-force jumps set 32 divisions at force 2, and boosted jumps set 4 divisions
				// at force 3.
				if (jumpForce == initialJumpForce) {
					GetComponent<LD40_2D_RadialProjectilesScript>().circleDivisions = 32f;
					GetComponent<LD40_2D_RadialProjectilesScript>().projectileForce = 2f;
					GetComponent<LD40_2D_RadialProjectilesScript>().enabled = true;
				} else {
					GetComponent<LD40_2D_RadialProjectilesScript>().circleDivisions = 4f;
					GetComponent<LD40_2D_RadialProjectilesScript>().projectileForce = 3f;
					GetComponent<LD40_2D_RadialProjectilesScript>().enabled = true;
				}
			}
		}
	}

	void OnDrawGizmos() {
		capsule = GetComponent<CapsuleCollider>();
		radius = GetComponent<CapsuleCollider>().radius * 0.8f;
		pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(pos, radius);
	}

	void Awake() {
		capsule = GetComponent<CapsuleCollider>();
		radius = GetComponent<CapsuleCollider>().radius * 0.8f;
		pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
	}

}
