/*
 * Fires projectiles from the first child transform on a timer checked in FixedUpdate. Each shot
 * can optionally become a three-shot burst, and the turret can shake around its start position
 * after each volley. It can also turn to face target five times per second.
 */
using UnityEngine;

public class TurretScript : MonoBehaviour
{


    float nextFire;
    public float fireRate = 0.1f;
    public Transform target;
    public GameObject TurretProjectile;
    public float destroyTimer = 2;
    private Transform firingPoint;
    public float propulsionForce;
    public float height;
    public bool repeating;
    public bool vibrate;
    public bool facePlayer;
    public bool restrictXYRotation;

    private Vector3 initialTransformPosition;

    float vibrateRandomX;
    float vibrateRandomY;
    float vibrateRandomZ;
    float vibrateRange = .05f;


    void Start()
    {

        // Child 0 must exist, because its position, rotation and forward axis set where each
        // projectile appears and which way it flies.
        firingPoint = transform.GetChild(0);

        // The start position is captured once, and ResetPosition always returns the turret to it.
        initialTransformPosition = transform.position;


        if (facePlayer)
        {
            InvokeRepeating("facePlayerFunction", 0, .2f);
        }
    }




    void FixedUpdate()
    {



        // nextFire starts at 0, so the first volley fires on the first physics step. After that,
        // volleys are fireRate seconds apart, measured from the step that fired.
        if (Time.time > nextFire)
        {



            SpawnProjectile();
            nextFire = Time.time + fireRate;
            if (repeating)
            {

                // The burst shots follow at 0.2 s and 0.4 s. If fireRate is under 0.4, they
                // overlap the next volley.
                Invoke("SecondProjectile", .2f);
                Invoke("ThirdProjectile", .4f);

            }
            if (vibrate)
            {

                // There are nine jitters: one immediately and eight between 0.1 s and 0.45 s. Each
                // jitter schedules a reset 0.1 s later, so the turret alternates between random
                // offsets of up to 0.05 per axis and its start position.
                MovePosition();
                Invoke("MovePosition", .1f);
                Invoke("MovePosition", .15f);
                Invoke("MovePosition", .20f);
                Invoke("MovePosition", .25f);
                Invoke("MovePosition", .30f);
                Invoke("MovePosition", .35f);
                Invoke("MovePosition", .40f);
                Invoke("MovePosition", .45f);

            }
        }



    }

    void LateUpdate()
    {



    }



    void facePlayerFunction()
    {
        // LookAt rotates the whole turret, so the firing point turns with it.
        transform.LookAt(target);

    }


    void SecondProjectile()
    {
        SpawnProjectile();

    }

    void ThirdProjectile()
    {
        SpawnProjectile();

    }

    void MovePosition()
    {

        vibrateRandomX = Random.Range(-vibrateRange, vibrateRange);
        vibrateRandomY = Random.Range(-vibrateRange, vibrateRange);
        vibrateRandomZ = Random.Range(-vibrateRange, vibrateRange);
        transform.position = new Vector3(transform.position.x + vibrateRandomX, transform.position.y + vibrateRandomY, transform.position.z + vibrateRandomZ);

        Invoke("ResetPosition", .1f);

    }

    void ResetPosition()
    {
        transform.position = initialTransformPosition;





    }




    void SpawnProjectile()
    {
        GameObject exGameObject = Instantiate(TurretProjectile, firingPoint.position, firingPoint.rotation);
        exGameObject.GetComponent<Rigidbody>().AddForce(firingPoint.forward * propulsionForce, ForceMode.Impulse);
        // The projectile is removed destroyTimer seconds after spawning, whether or not it hit
        // anything.
        Destroy(exGameObject, destroyTimer);

    }



}
