/*
 * Each enable spawns one projectile at this position with z set to 0, pushes it along its own up
 * axis and destroys it after projectileLifetime seconds.
 */
using UnityEngine;

public class Chibi_FireProjectileOnEnable : MonoBehaviour {
	public GameObject enemyProjectile;
	public float projectileLifetime = 2f;
	public float projectileForce = 2f;

	// Use this for initialization
	void OnEnable () {

		GameObject projectile = Instantiate (enemyProjectile, new Vector3 (transform.position.x, transform.position.y, 0), Quaternion.identity);
		// localRotation matches the world rotation only when the parent is unrotated.
		projectile.transform.rotation = transform.localRotation;
		// A relative force of (0, projectileForce) pushes along the projectile's own rotated up
		// axis.
		projectile.GetComponent<Rigidbody2D> ().AddRelativeForce (new Vector2 (0, projectileForce), ForceMode2D.Impulse);
		Destroy (projectile,projectileLifetime);
	}
}
