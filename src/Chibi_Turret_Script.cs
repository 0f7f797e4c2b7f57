/*
 * Aims the turret at target and fires projectiles on a timer. After 3 s, SeekPlayer runs every
 * half second and checks for anything on myLayerMask within checkRange; it fires once the fireRate
 * cooldown has passed. An optional repeating pause blocks shots for pauseDuration. FixedUpdate
 * keeps rotating the turret's up axis toward the target.
 */
using UnityEngine;

public class Chibi_Turret_Script : MonoBehaviour {

	public Transform target;
	private Vector3 savedTarget;
	public GameObject enemyProjectile;
	public float directionRandomizationRange;
	private float directionRandomization;
	private float nextFire;
	private bool playerInRange;
	public LayerMask myLayerMask;
	public float pauseRate;
	private bool isPaused;
	private float turnLerpCounter;
	private float initialLerpSpeed;
	public Transform projectileOrigin;
	private Animator anim;

	public float projectileLifetime = 3f;
	public float projectileForce = 3f;
	public float fireRate = 3f;
	public float checkRange = 6f;
	public float retargetRate = 1f;
	public float pauseDuration = 1f;
	private float turnSpeed = 0.1f;
	private float lerpSpeed = 0.000025f;

	void OnEnable() {
		anim = GetComponentInChildren<Animator>();
		initialLerpSpeed = lerpSpeed;

		// OnDisable cancels these repeats, so re-enabling registers them once again rather than
		// stacking them.
		InvokeRepeating("SeekPlayer", 3f, .5f);

		if(pauseRate > .01f) {
			InvokeRepeating("PauseFire", pauseRate, pauseRate);
		}

		if(!target) {
			target = GameObject.Find("ChibiCaldavel_Prefab").transform.GetChild(0).transform;
		}
	}

	void PauseFire() {
		isPaused = true;
		Invoke("UnPauseFire", pauseDuration);
	}

	void UnPauseFire() {
		isPaused = false;
	}

	void SeekPlayer() {
		playerInRange = Physics2D.CircleCast(new Vector2(transform.position.x, transform.position.y), checkRange, Vector2.zero, 0, myLayerMask);

		if(playerInRange && Time.time > nextFire) {
			savedTarget = target.transform.position;
			Fire();
		}
	}

	void Fire() {
		// The cooldown is set even when a pause blocks the shot, so a skipped shot still waits a
		// full fireRate.
		nextFire = Time.time + fireRate;

		if(!isPaused && playerInRange) {
			anim.Play("ChibiTurret_Fire_Clip", -1, 0f);

			GameObject projectile = Instantiate(enemyProjectile, new Vector3(projectileOrigin.position.x, projectileOrigin.position.y, 0), Quaternion.identity);
			projectile.transform.right = transform.up;

			// The projectile's x axis follows the barrel's up axis, then it is tilted by a random
			// angle within ±directionRandomizationRange degrees before the impulse along that
			// axis.
			if(directionRandomizationRange > .01f) {
				directionRandomization = Random.Range(-directionRandomizationRange, directionRandomizationRange);
				projectile.transform.localEulerAngles = new Vector3(0, 0, projectile.transform.localEulerAngles.z + directionRandomization);
			}

			projectile.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(projectileForce, 0), ForceMode2D.Impulse);
			Destroy(projectile, projectileLifetime);
		}
	}

	void OnDisable() {
		CancelInvoke();
	}

	void FixedUpdate() {
		turnLerpCounter += lerpSpeed;

		// The lerp weight climbs each step and wraps to zero after passing 1, so turning cycles
		// from slow to fast.
		if(turnLerpCounter > 1) {
			turnLerpCounter = 0;
		}

		Vector2 direction = target.transform.position - transform.position;
		// The weight's step scales with distance: 0.000025 × 4 units = 0.0001 per step, or about
		// 10000 steps to wrap.
		lerpSpeed = initialLerpSpeed * Mathf.Abs(Vector2.Distance(target.transform.position, transform.position));
		transform.up = Vector2.Lerp(transform.up, direction, turnLerpCounter);
	}

}
