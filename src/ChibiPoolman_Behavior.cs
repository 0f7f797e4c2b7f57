/*
 * Runs a respawning enemy through three phases: rising, walking and melting down. Start triggers
 * the rising melt, and 1.5 s later endMelt shows child 0 and releases movement. While walking, it
 * turns at walls found by box probes and at triggers whose name contains "Node". When
 * LD41_Enemy_Health reports death, it plays the melt-down and hides child 0. It may play the hurt
 * sound, and after one second it spawns a copy at respawnPoint before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiPoolman_Behavior : MonoBehaviour {

	/// <summary>
	/// This starts true, so every instance, respawned copies included, begins by rising.
	/// </summary>
	private bool meltingUp = true;
	public bool meltAtNode;
	private bool meltingDown;

	public float speed = 1f;
	public int facing = 1;
	public float boostY = 1f;
	public float maxSpeed;

	private float savedVelocityY;
	private Rigidbody2D rb;
	private SpriteRenderer spRend;

	private Animator anim;

	private bool westSideHit2D_Pool;
	private bool eastSideHit2D_Pool;
	private bool wallHit2D_Pool;
	private bool isGrounded_Pool;

	private float wallPosOffset = .25f; //offsets the collision detection for walls away from the feet
	private float wallHeight = 1.2f; //Changes how high its wall detection projects
	private float wallYOffset = .45f; //Moves the upper wall detection system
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

	public GameObject poolmanPrefab;
	public GameObject respawnPoint;

	private GameObject myChibiCaldavel;
	/// <summary>
	/// A melt-down plays the hurt sound only when the player is closer than this distance.
	/// </summary>
	private float soundEffectThreshold = 6.5f;

	// Use this for initialization
	void Start () {

		// The player lookup is delayed by one second; until then myChibiCaldavel is null and Melt
		// skips the sound.
		Invoke ("FindCaldavel", 1f);

		spRend = GetComponent<SpriteRenderer>();
		rb = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();

		if(facing == 1) {
			anim.SetFloat("AnimNumber", 2);
		} else {
			anim.SetFloat("AnimNumber", 1);
		}

		healthScript = GetComponent<LD41_Enemy_Health>();

		Melt();

	}

	void FindCaldavel() {
		myChibiCaldavel = GameObject.FindWithTag("Player");
	}

	void Melt() {

		// The rising branch zeroes health, restarts the animator's entry state with ModeNumber 2,
		// and hands off to endMelt after 1.5 s.
		if(meltingUp) {
			healthScript.health = 0;
			anim.SetFloat ("ModeNumber", 2);
			anim.Play ("New State", -1, 0f);
			Invoke ("endMelt", 1.5f);
		}

		if(meltingDown) {

			if(myChibiCaldavel != null && Vector3.Distance(transform.position, myChibiCaldavel.transform.position) < soundEffectThreshold) {
				LD40_AudioManagerScript.enemyHurt_SEBool = true;
			}

			// Child 0 stays hidden from here on; only endMelt after rising turns it back on.
			transform.GetChild (0).gameObject.SetActive (false);
			anim.SetFloat ("ModeNumber", 3);
			anim.Play ("New State", -1, 0f);
			Invoke ("RespawnAndDie", 1f);
		}

	}

	void RespawnAndDie() {
		// Without a respawnPoint the poolman simply disappears. With one, the copy takes the spawn
		// point's facing and the same respawnPoint, so the cycle repeats.
		if(respawnPoint) {
			GameObject respawn = Instantiate(poolmanPrefab, respawnPoint.transform.position, Quaternion.identity);
			respawn.GetComponent<ChibiPoolman_Behavior>().facing = respawnPoint.GetComponent<ChibiPoolman_SpawnPoint_Behavior>().facing;
			respawn.GetComponent<ChibiPoolman_Behavior>().respawnPoint = respawnPoint;
		}

		// The extra one-second delay means the object lasts about two seconds after death.
		Destroy (this.gameObject, 1f);
	}

	void endMelt() {
		if(meltingUp) {
			transform.GetChild (0).gameObject.SetActive (true);
		}

		// Clearing both flags enables walking, node turns and wall turns.
		meltingUp = false;
		meltingDown = false;
		anim.SetFloat ("ModeNumber", 1);

	}

	void OnTriggerEnter2D(Collider2D other) {
		// Node triggers flip direction only while walking; for example, facing 1 becomes -1 and
		// AnimNumber becomes 1.
		if(!meltingUp && !meltingDown && other.name.Contains ("Node")) {
			facing *= -1;

			if(facing == 1) {
				anim.SetFloat("AnimNumber", 2);
			} else {
				anim.SetFloat("AnimNumber", 1);
			}
		}
	}

	void FixedUpdate() {
		//Set speed; this overrides bounced hits (take care with throwing minotaur into FlatTop)

		if(!meltingDown) {

			// Once meltingDown is set, this whole block is skipped, so the death sequence starts
			// only once.
			if(healthScript.deadBool) {
				meltingDown = true;
				Melt();
			}

			if(!meltingUp && !meltingDown) {
				rb.AddForce (new Vector2 (speed * facing, boostY), ForceMode2D.Force);

				// Only the x velocity is clamped to ±maxSpeed; the saved vertical speed is written
				// back.
				savedVelocityY = rb.velocity.y;
				rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -maxSpeed, maxSpeed), rb.velocity.y);
				rb.velocity = new Vector2 (rb.velocity.x, savedVelocityY);
			}

		}

	}

	//Perform wall collision checks over boxes
	void WallCheck() {
		
		eastSideHit2D_Pool = Physics2D.BoxCast(new Vector2(wallPos.x + wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0),  0, myLayerMask);
		westSideHit2D_Pool = Physics2D.BoxCast(new Vector2(wallPos.x - wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0),  0, myLayerMask);

	}

	//Perform ground collision by checking if both sides are in wall, for pseudo-ground check (fall through platforms if they're overlapping)

	void GroundCheck() {

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		isGrounded_Pool = Physics2D.CircleCast (pos, radius, new Vector2 (0, 0), 0, myLayerMask);

		// Touching on both sides also counts as grounded.
		if(eastSideHit2D_Pool && westSideHit2D_Pool) {
			isGrounded_Pool = true;
		}

	}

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

		// GroundCheck reads the wall flags left by the previous frame's WallCheck.
		GroundCheck ();
		WallCheck ();

		if(!meltingUp && !meltingDown) { //No instant hitting while melting down
			if(eastSideHit2D_Pool) {
				facing = -1;
				anim.SetFloat ("AnimNumber", 1);
			}

			// If both sides hit, this later check wins and the poolman faces right.
			if(westSideHit2D_Pool) {
				facing = 1;
				anim.SetFloat ("AnimNumber", 2);
			}

		}

	}

	/// <summary>
	/// OnEnable runs before Start and the first Update, so the probe fields have values from the
	/// start.
	/// </summary>
	void OnEnable() {
		capsule = GetComponent<CapsuleCollider2D> ();
		radius = capsule.bounds.extents.x * .7f;

		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		wallPos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
		wallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
	}

}
