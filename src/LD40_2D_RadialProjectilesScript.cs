/*
 * On each enable, launches a ring of circleDivisions projectiles outward from this object and then
 * disables itself, so it fires once per enable.
 */
using UnityEngine;

public class LD40_2D_RadialProjectilesScript : MonoBehaviour {
public GameObject Projectile1;
public float projectileForce = 1.0f;
public float circleDivisions = 24.0f;
public float destroyTimer = 3.0f;
public float height;
private float derivedAngle;
private Transform myTransform;

	void OnEnable () {
	// For example, 24 divisions gives a 15° step and yaws of 0 to 345°. A value of 0 spawns
	// nothing, because the loop does not run.
	derivedAngle = 360.0f / circleDivisions;
	myTransform = transform;
	SpawnProjectile();
	enabled = false;
	}

	void SpawnProjectile(){
    for(int i = 0; i < circleDivisions; i++){
    GameObject Projectile = Instantiate(Projectile1,new Vector3(myTransform.position.x,myTransform.position.y + height,myTransform.position.z), myTransform.rotation * Quaternion.Euler(0.0f, derivedAngle * i, 0.0f));
    // The relative force pushes along each projectile's own rotated forward axis, which spreads
    // the ring.
    Projectile.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0.0f, 0.0f, projectileForce), ForceMode.Impulse);
    Destroy(Projectile, destroyTimer);
	}


	}
}
