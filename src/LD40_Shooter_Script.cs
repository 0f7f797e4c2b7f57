/*
 * Fires projectiles at the player while the player is in range. After a three-second start,
 * Retarget and Fire repeat on separate timers, so shots aim where the player stood at the last
 * retarget. An optional timer pauses firing for pauseDuration, and disabling the component cancels
 * all timers.
 */
using UnityEngine;

public class LD40_Shooter_Script : MonoBehaviour {

    public Transform target;
    private Vector3 savedTarget;

   public float projectileLifetime = 2f;
    public float projectileForce = 2f;
   public float fireRate = 1f;
    public float checkRange = 6f;
    public float retargetRate = 4f;
    public float pauseRate;
    public float pauseDuration = 1f;

    public float directionRandomizationRange;
    private float directionRandomization;

    public GameObject enemyProjectile;

    private bool playerInRange;
    public LayerMask myLayerMask;

    private bool isPaused;
	private void OnEnable () {

        InvokeRepeating("Retarget", 3f, retargetRate);
        InvokeRepeating("Fire", 3f, fireRate);

        // A pauseRate of 0.01 or less leaves pausing off.
        if (pauseRate > .01f)
            InvokeRepeating("PauseFire", pauseRate, pauseRate);
        if (!target)
            target = GameObject.Find("ChibiCaldavel_Prefab").transform.GetChild(0).transform;
    }

    void PauseFire() {
        isPaused = true;
        Invoke("UnPauseFire", pauseDuration);
    }

    void UnPauseFire() {
        isPaused = false;
    }

    void Retarget() {
        // A cast with zero distance acts as an overlap test: any collider on myLayerMask within
        // checkRange counts as in range.
        playerInRange = Physics2D.CircleCast(new Vector2(transform.position.x, transform.position.y), checkRange, Vector2.zero, 0, myLayerMask);
        if (playerInRange) {
            savedTarget = target.transform.position;
        }
    }

    void Fire() {
        if (!isPaused) {
            if (playerInRange) {
                GameObject projectile = Instantiate(enemyProjectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                projectile.transform.right = savedTarget - transform.position;

                // Adds a random turn about z. For example, a range of 10 can tilt a shot anywhere
                // from -10 to 10 degrees off the saved aim.
                if (directionRandomizationRange > .01f) {
                    directionRandomization = Random.Range(-directionRandomizationRange, directionRandomizationRange);
                    projectile.transform.localEulerAngles = new Vector3(0, 0, projectile.transform.localEulerAngles.z + directionRandomization);
                }

                projectile.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(projectileForce, 0f), ForceMode2D.Impulse);

                Destroy(projectile, projectileLifetime);
            }
        }
    }
	private void OnDisable () {
		CancelInvoke();
	}
}
