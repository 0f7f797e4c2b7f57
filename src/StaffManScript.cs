/*
 * Fires copies of StaffProjectile at a fixed rate, starting immediately, while turning to face
 * target on each physics step.
 */
using UnityEngine;

public class StaffManScript : MonoBehaviour 
{
    public Transform target;
    public GameObject StaffProjectile;
    public float projectileLifetime = 2f;
    public float projectileForce = 2f;
    public float directionRandomizationRange;
    private float directionRandomization;
    public float fireRate = 1f;
    Quaternion myRotation;
    Transform myTransform;
    private float height = 0f;

	// Use this for initialization
	void Start ()
    {
        InvokeRepeating("FireProjectile", 0f, fireRate);
	}

    void FireProjectile()
    {
        directionRandomization = Random.Range(-directionRandomizationRange, directionRandomizationRange);
        // Spawned at this object's pivot (height stays 0), with this object's rotation.
        GameObject Projectile = Instantiate(StaffProjectile, transform.TransformPoint(0, height, 0), transform.rotation);
        // An impulse in the projectile's local space: a random sideways push within
        // ±directionRandomizationRange plus projectileForce forward. The prefab needs a Rigidbody.
        Projectile.GetComponent<Rigidbody>().AddRelativeForce(directionRandomization, 0, projectileForce, ForceMode.Impulse);
        Destroy(Projectile, projectileLifetime);
    }

    void FixedUpdate()
    {
        transform.LookAt(target);
    }
}
