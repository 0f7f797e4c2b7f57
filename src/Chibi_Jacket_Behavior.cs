/*
 * An enemy that walks, turns at walls, jumps and, once wounded, runs fast for three seconds.
 * Update rebuilds the sensor shapes from the capsule bounds, starts a fast run when the health
 * script reports a wound, senses projectiles, checks ground and walls, and flips facing.
 * FixedUpdate swaps the active hazard collider, then applies either fast-run forces with regular
 * hops or walking force with jumps. RandomJump, repeating every half second, and ProjectileCheck
 * set jumpTriggered, which FixedUpdate turns into an impulse subject to the jumpRate cooldown.
 */
using UnityEngine;

public class Chibi_Jacket_Behavior : MonoBehaviour {


	/// <summary>
	/// 1 selects the standing collider and 2 the run collider on the facing side. FixedUpdate sets
	/// it after swapping colliders, so each swap uses the previous step's value.
	/// </summary>
	private int currentHazardColliderShape;
	public GameObject standingCollider;
	public GameObject runColliderRight;
	public GameObject runColliderLeft;

	private float savedVelocityY;
	private Rigidbody2D rb;
	public float speed = 1;
	/// <summary>
	/// 1 faces right with AnimNumber 2, and -1 faces left with AnimNumber 1.
	/// </summary>
	public int facing = 1;
	public float maxSpeed;
	private float runSpeed = 40;
	private SpriteRenderer spRend;
	private Animator anim;


	public float boostY = 1f;
	bool westSideHit_Jacket;
	bool eastSideHit_Jacket;
	
	private bool projectileSensed;
	private Vector2 projectileSensorSize;

	float wallPosOffset = .25f;

	//raycast options
	bool wallHit2D_Jacket;
	bool isGrounded_Jacket;
	Vector2 wallSize;
	float wallHeight = 1.2f;
	float wallYOffset = 1f;
	float wallSizeMultiplier = 1;
	float radius;
	Vector2 pos;
	float bottom = 0.1f;
	Vector2 wallPos;
	Vector3 capsuleStart;
	Vector3 capsuleEnd;
	CapsuleCollider2D capsule;
	public LayerMask myLayerMask;
	public LayerMask projectileLayerMask;
	LD41_Enemy_Health healthScript;

	float nextJump;
	float jumpRate = 3;
	float jumpSpeed = 10;
	bool jumpTriggered;
	bool fastRunActive;
	float fastJumpRate = 1;
	float currentMode;
	float nextFastJump;
	int randomJumpInt;


	// Use this for initialization
	void Start () {
		// First call after one second, then every half second.
		InvokeRepeating ("RandomJump", 1f, .5f);
		spRend = GetComponent<SpriteRenderer> ();
		rb = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();

		if (facing == 1) {
			anim.SetFloat ("AnimNumber", 2);
		} else {
			anim.SetFloat ("AnimNumber", 1);
		}

		healthScript = GetComponent<LD41_Enemy_Health> ();
	}

	void RandomJump()
	{
		// The integer Random.Range excludes its maximum, giving 1 to 6, so a grounded enemy jumps
		// on about one call in six.
		randomJumpInt = Random.Range (1, 7);
		if (randomJumpInt == 6 && isGrounded_Jacket) 
		{
			// Vertical velocity is zeroed, and nextJump is set to 0 so the jump fires in the next
			// FixedUpdate regardless of the cooldown.
			rb.velocity = new Vector2 (rb.velocity.x, 0);
			nextJump = 0;
			jumpTriggered = true;
		}
	}

		

	void Die()
	{
		Destroy (gameObject,1f);
	}


	void FixedUpdate () {

		if (currentHazardColliderShape == 1)
		{
			standingCollider.SetActive (true);
			runColliderLeft.SetActive (false);
			runColliderRight.SetActive (false);
		}

		if (currentHazardColliderShape == 2) {
			if (facing == 1) {
				standingCollider.SetActive (false);
				runColliderLeft.SetActive (false);
				runColliderRight.SetActive (true);
			}

			if (facing == -1) {
				standingCollider.SetActive (false);
				runColliderLeft.SetActive (true);
				runColliderRight.SetActive (false);
			}
		}



		if (fastRunActive == true) 
		{
			boostY = 6;
			currentHazardColliderShape = 2;
			currentMode = 3;
			anim.SetFloat ("ModeNumber", currentMode);


			// runSpeed is applied as a continuous force; only the horizontal speed is clamped, to
			// ±2×maxSpeed, and the vertical speed is kept.
			rb.AddForce (new Vector2 (runSpeed*facing, boostY), ForceMode2D.Force);
				savedVelocityY = rb.velocity.y;
				rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -maxSpeed*2, maxSpeed*2), rb.velocity.y);
				rb.velocity = new Vector2(rb.velocity.x,savedVelocityY);


			// A half-strength hop fires at most once per fastJumpRate second during the run.
			if (Time.time > nextFastJump) {
				
				nextFastJump = Time.time + fastJumpRate;

				rb.AddForce (new Vector2 (0, jumpSpeed/2), ForceMode2D.Impulse);
			}

		}




		if (fastRunActive == false) 
		{
			boostY = 12;
			currentHazardColliderShape = 1;

			// Walking force is applied only when grounded and no jump is pending.
			if (jumpTriggered == false & isGrounded_Jacket == true) 
			{
				currentMode = 1;
				anim.SetFloat ("ModeNumber", currentMode);
			
					rb.AddForce (new Vector2 (speed*facing, boostY), ForceMode2D.Force);
					savedVelocityY = rb.velocity.y;
					rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);
					rb.velocity = new Vector2(rb.velocity.x,savedVelocityY);

			}
					
			// A jump at time 10 blocks the next one until 13; jumpTriggered stays true for .25 s,
			// and clearing projectileSensed lets Update sense again after the cooldown.
			if (jumpTriggered == true  && Time.time > nextJump ) 
			{

				Invoke ("ResetJumpTriggered", .25f);
				projectileSensed = false;

			rb.AddForce (new Vector2 (0, jumpSpeed), ForceMode2D.Impulse);

			nextJump = Time.time + jumpRate;


				currentMode = 2;
				anim.SetFloat ("ModeNumber", currentMode);
				anim.Play ("New State", -1, 0f);

			
			}
		}
	}


	void EndFastRun()
	{
		// Clearing the wound flag lets a later wound start a new fast run.
		healthScript.publicWoundBool = false;
		fastRunActive = false;

	}

	void ResetJumpTriggered()
	{
		jumpTriggered = false;
	}

	void WallCheck()
	{
		//check for walls

		eastSideHit_Jacket = Physics2D.BoxCast (new Vector2(wallPos.x+wallPosOffset,wallPos.y), wallSize, 0f, new Vector2 (0, 0), 0f,myLayerMask);
		// Zero-distance box casts act as overlap tests on boxes set wallPosOffset to the right and
		// left of wallPos.
		westSideHit_Jacket = Physics2D.BoxCast (new Vector2(wallPos.x-wallPosOffset,wallPos.y), wallSize, 0f, new Vector2 (0, 0), 0f,myLayerMask);

	}

	void ProjectileCheck()
	{
		// The sensor is 12 half-widths wide and 1.5 half-heights tall, sitting .4 above wallPos.
		projectileSensed = Physics2D.BoxCast (new Vector2(wallPos.x,wallPos.y+.4f), projectileSensorSize, 0f, new Vector2 (0, 0), 0f,projectileLayerMask);

		if (projectileSensed) {
			jumpTriggered = true;
		}
	}

	void GroundCheck()
	{
		

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		// A zero-distance circle cast with a radius of .7 half-widths, just above the capsule's
		// origin.
		isGrounded_Jacket = Physics2D.CircleCast(pos, radius, new Vector2(0,0), 0, myLayerMask);


		// Touching walls on both sides also counts as grounded.
		if (eastSideHit_Jacket == true && westSideHit_Jacket == true) {
			isGrounded_Jacket = true;
		}
	}

	/// <summary>
	/// Besides drawing in the editor, this writes the same sensor fields that Update computes.
	/// </summary>
	void OnDrawGizmos()
	{
		//ground timer
		capsule = GetComponent<CapsuleCollider2D>();
		radius = (capsule.bounds.extents.x) * .7f;

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (pos, radius);

		//ledge timer
		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
		Gizmos.DrawWireCube (new Vector3(wallPos.x + wallPosOffset,wallPos.y), new Vector3(wallSize.x, wallSize.y,0f));
		Gizmos.DrawWireCube (new Vector3(wallPos.x - wallPosOffset,wallPos.y), new Vector3(wallSize.x, wallSize.y,0f));

		//projectile timer
		projectileSensorSize = new Vector2 (capsule.bounds.extents.x * 12, capsule.bounds.extents.y * 1.5f);
		Gizmos.DrawWireCube (new Vector3(wallPos.x,wallPos.y+.4f), new Vector3(projectileSensorSize.x,projectileSensorSize.y,0f));


	}



	void Update () 
	{
		// The fast-run check runs only while no run is active, so each wound starts a single
		// three-second run and stops current motion.
		if (healthScript.publicWoundBool == true && fastRunActive == false) 
		{
			fastRunActive = true;
			Invoke ("EndFastRun", 3f);
			rb.velocity = new Vector2(0f,0f);
		}

		capsule = GetComponent<CapsuleCollider2D>();
		radius = (capsule.bounds.extents.x) * .7f;
		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);

		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x*wallSizeMultiplier, capsule.bounds.extents.y*wallHeight);
		projectileSensorSize = new Vector2 (capsule.bounds.extents.x * 12, capsule.bounds.extents.y * 1.5f);



			// Projectiles are sensed only after the jump cooldown; once a projectile is sensed,
			// the flag stays set until the next jump clears it.
			if (projectileSensed == false && Time.time > nextJump) 
			{
				ProjectileCheck ();
			}

		GroundCheck ();
		WallCheck ();


		// An east hit turns left and a west hit turns right; when both hit, west wins because it
		// is checked last.
		if (eastSideHit_Jacket == true)
		{
				facing = -1;
				anim.SetFloat ("AnimNumber", 1);
		}


		if (westSideHit_Jacket == true)
		{
				facing = 1;
			anim.SetFloat ("AnimNumber", 2);
		}
	}

	/// <summary>
	/// Sets the ground and wall sensor shapes before the first Update; the projectile sensor size
	/// is first set in Update.
	/// </summary>
	void OnEnable()
	{
		capsule = GetComponent<CapsuleCollider2D>();
		radius = (capsule.bounds.extents.x) * .7f;
		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);

		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x*wallSizeMultiplier, capsule.bounds.extents.y*wallHeight);

	}

}
