/*
 * Drives a walking enemy that pushes itself sideways and turns around when box probes on either
 * side touch myLayerMask. It fires a blast animation every six seconds and melts once
 * LD41_Enemy_Health reports death. Update rebuilds the probe shapes from the collider, runs the
 * ground and wall checks, and sets the animator parameters. FixedUpdate handles movement and the
 * blasting and melting states. Setting colorLerpForward or colorLerpReturn, which are public,
 * tints the sprite toward targetColor or back to its initial colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiFlatTop_Behavior : MonoBehaviour {

	private bool meltingBool;
	public bool currentlyMelting;

	public bool currentlyBlasting;
	private float blastTimer;
	private float nextBlast = 6f;

	public float speed = 1f;
	public int facing = 1;
	public float boostY = 1f;
	public float maxSpeed;

	private float savedVelocityY;
	private Rigidbody2D rb;
	private SpriteRenderer spRend;

	private Animator anim;

	private bool westSideHit2D_FlatTop;
	private bool eastSideHit2D_FlatTop;
	private bool wallHit2D_Pool;
	private bool isGrounded_FlatTop;

	private float wallPosOffset = .15f; //offsets the collision detection for walls away from the feet
	private float wallHeight = 1f; //Changes how high its wall detection projects
	private float wallYOffset = .5f; //Moves the upper wall detection system
	private float wallSizeMultiplier = 1f;
	private Vector2 wallSize;

	private float radius;
	private float bottom = 0.1f;
	private Vector2 pos;
	private Vector2 wallPos;

	private Vector3 capsuleStart;
	private Vector3 capsuleEnd;

	private CapsuleCollider2D capsule;
	public LayerMask myLayerMask;

	private LD41_Enemy_Health healthScript;

	private Color initialColor;
	public Color targetColor;

	private float lerpDuration;
	private float unlerpDuration;
	public float colorLerpSpeed = 1f;

	public bool colorLerpForward;
	public bool colorLerpReturn;

	// Use this for initialization
	void OnEnable () {

		capsule = GetComponent<CapsuleCollider2D> ();

		//Collider stuff
		radius = capsule.bounds.extents.x * .7f;

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);

		anim = GetComponent<Animator> ();

		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		// Each wall box spans the collider's half-extents; a collider with extents (0.5, 1) gives
		// a 0.5 by 1 box centred 0.5 above the pivot, shifted 0.15 left or right.
		wallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
		rb = GetComponent<Rigidbody2D> ();

		healthScript = GetComponent<LD41_Enemy_Health>();

		spRend = GetComponent<SpriteRenderer>();
		initialColor = spRend.color;

		// The first blast comes nextBlast seconds, six, after enabling.
		blastTimer = Time.time + nextBlast;

		// facing 1 maps to AnimNumber 2 and facing -1 to AnimNumber 1; the wall turns in Update
		// use the same mapping.
		if(facing == 1) {
			anim.SetFloat("AnimNumber", 2);
		} else {
			anim.SetFloat("AnimNumber", 1);
		}
		
	}

	/// <summary>
	/// Sets currentlyMelting, which stops walking, blasting and wall turning. It resets both colour
	/// timers so a later tint starts from zero, and it removes the tag.
	/// </summary>
	void Melt() {
		//Melt down, playing the clip
		lerpDuration = 0;
		unlerpDuration = 0;

		meltingBool = false;
		currentlyMelting = true;

		anim.SetFloat ("ModeNumber", 3);
		anim.Play ("New State", -1, 0f);
		gameObject.tag = "Untagged";

	}

	/// <summary>
	/// Sets currentlyBlasting, which suspends walking and the blast timer in FixedUpdate; within
	/// this class the flag is cleared only when the enemy dies during a blast.
	/// </summary>
	void Blast() {
		
		currentlyBlasting = true;
		anim.SetFloat ("ModeNumber", 2);
		anim.Play ("New State", -1, 0f);
	}

	void FixedUpdate() {
		//Set speed; this overrides bounced hits (take care with throwing minotaur into FlatTop)

		if(!currentlyBlasting) {

			if(!currentlyMelting) {

				// Death is polled every physics step; Melt sets currentlyMelting, so the walking
				// force below is skipped in that same step.
				if(healthScript.deadBool) {
					meltingBool = true;
					Melt();
				}

				if(!currentlyMelting) {
					// Force is added every step, then only the x velocity is clamped to ±maxSpeed,
					// so vertical motion from boostY and gravity is kept.
					rb.AddForce (new Vector2 (speed * facing, boostY), ForceMode2D.Force);

					savedVelocityY = rb.velocity.y;
					rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);
					rb.velocity = new Vector2 (rb.velocity.x, savedVelocityY);
				}

			}

			if(meltingBool && !currentlyMelting) {
				Melt ();
			}

			// blastTimer is re-armed before Blast, so the next check comes six seconds later.
			if(Time.time > blastTimer && !currentlyMelting) {
				blastTimer = Time.time + nextBlast;
				Blast();
			}

		}

		// This runs even while blasting, so a death during a blast still leads to a melt.
		if(currentlyBlasting && healthScript.deadBool) {
			currentlyBlasting = false;
			meltingBool = true;
			Melt ();
		}

	}

	//Perform wall collision checks over boxes
	void WallCheck() {
		
		// A BoxCast with zero direction and distance only tests for overlap at the start point;
		// the returned hit converts to true when a collider on myLayerMask is there.
		eastSideHit2D_FlatTop = Physics2D.BoxCast(new Vector2(wallPos.x + wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0),  0, myLayerMask);
		westSideHit2D_FlatTop = Physics2D.BoxCast(new Vector2(wallPos.x - wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0),  0, myLayerMask);

	}

	//Perform ground collision by checking if both sides are in wall, for pseudo-ground check (fall through platforms if they're overlapping)

	void GroundCheck() {

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);

		// The zero-distance CircleCast also acts as an overlap test at the feet; radius is 70% of
		// the collider's half-width, for example 0.35 for a half-width of 0.5.
		isGrounded_FlatTop = Physics2D.CircleCast (pos, radius, new Vector2 (0, 0), 0, myLayerMask);

		if(eastSideHit2D_FlatTop && westSideHit2D_FlatTop) {
			isGrounded_FlatTop = true;
		}

	}

	/// <summary>
	/// Draws the same circle and two boxes in the editor, and writes the shared probe fields while
	/// doing so.
	/// </summary>
	void OnDrawGizmos() {

		//Ground check
		capsule = GetComponent<CapsuleCollider2D> ();

		radius = capsule.bounds.extents.x * .7f;

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(pos, radius);

		//wall check

		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);

		Gizmos.DrawWireCube(new Vector3(wallPos.x + wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y));
		Gizmos.DrawWireCube(new Vector3(wallPos.x - wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y));
	}

	// Update is called once per frame
	void Update () {

		//Collider stuff, just in case resize is changed later

		capsule = GetComponent<CapsuleCollider2D> ();
		radius = capsule.bounds.extents.x * .7f;

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);

		// GroundCheck runs before WallCheck, so its both-sides rule reads the wall results from
		// the previous frame.
		GroundCheck ();
		WallCheck ();

		if(!currentlyMelting && !currentlyBlasting) {
			anim.SetFloat("ModeNumber", 1);
		}
		if(!currentlyMelting) { //No instant hitting while melting down
			if(eastSideHit2D_FlatTop) {
				facing = -1;
				anim.SetFloat("AnimNumber", 1);
			}

			// If both sides hit, this second check wins and the enemy ends up facing right.
			if(westSideHit2D_FlatTop) {
				facing = 1;
				anim.SetFloat("AnimNumber", 2);
			}

			//This is to make sure it keeps getting a point, if hit precisely
			if(gameObject.tag == "Enemy") {
				// Any "Enemy" tag is cleared again each frame until melting begins.
				gameObject.tag = "Untagged";
			}

		}

		if(colorLerpForward) {

			// With colorLerpSpeed 1, the tint reaches targetColor after one second; Color.Lerp
			// clamps t, so the colour then holds.
			lerpDuration += Time.deltaTime / colorLerpSpeed;
			spRend.color = Color.Lerp (initialColor, targetColor, lerpDuration);

		} else if(colorLerpReturn) {

			// Dividing by half the speed makes the return twice as fast, 0.5 s at speed 1.
			unlerpDuration += Time.deltaTime / (colorLerpSpeed / 2);
			spRend.color = Color.Lerp (targetColor, initialColor, unlerpDuration);

		}
	}
}
