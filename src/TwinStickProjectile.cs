/*
 * Fires a projectile in one of eight directions from integer axis input, with a delay between the
 * button press and the launch. A lock blocks further shots during firing. Facing is stored in
 * static fields that update from input only while not firing, so the aim at the moment of pressing
 * is kept for the shot. The spawn offset and force depend on whether that facing is diagonal.
 * isFiring clears once the lock ends and any key or axis input arrives.
 */
using UnityEngine;

public class TwinStickProjectile : MonoBehaviour
{
    public AudioClip mySoundClip;
    private AudioSource myAudioSource;

    public float fireRate;
    private float nextFire;
    public GameObject Projectile1;
    private Transform myTransform;
    public float propulsionForce;
    private float diagonalPropulsionForce;
    public float verticalForce;

    /// <summary>
    /// These are static, so all instances share a single facing.
    /// </summary>
    public static int xFacing;
    public static int zFacing;



    public float height;
    public float destroyTimer = 2;

    public bool isFiring;

    private int xRaw;
    private int yRaw;

    public bool firingLocked;

    /// <summary>
    /// Seconds from the press until the projectile appears. The firing lock lasts 0.8 s.
    /// </summary>
    float firingDelay = .35f;

    float offsetMultiplier = 1.4f;

    // Use this for initialization



    void Start()
    {
        // In "Battle Scene" the component disables itself, but the rest of Start still runs, so
        // the fields are still set up.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle Scene")
        {
            this.enabled = false;
        }
        myAudioSource = GetComponent<AudioSource>();

        myTransform = transform;
        diagonalPropulsionForce = propulsionForce;

        // diagonalPropulsionForce keeps the inspector value, while propulsionForce is multiplied
        // by √2, so 10 becomes about 14.14. Diagonal shots apply 10 on both X and Z, which also
        // totals about 14.14 horizontally. As a result, straight and diagonal shots are launched
        // at the same horizontal speed.
        propulsionForce = Mathf.Sqrt(propulsionForce * propulsionForce + propulsionForce * propulsionForce);
    }


    /// <summary>
    /// Repeats the normal firing sequence after a delay and does not check the firing conditions
    /// again.
    /// </summary>
    void DelayedFire()
    {
        isFiring = true;

        firingLocked = true;
        Invoke("EndFiringLock", .8f);
        Invoke("SpawnProjectile", firingDelay);
        nextFire = Time.time + fireRate;
    }

    // Update is called once per frame
    void Update()
    {
        xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
        yRaw = LanvaNex.GetAxisInt("VerticalAxis");
        if (isFiring == false)
        {
            xFacing = xRaw;
            zFacing = yRaw;
        }

        // A shot needs a new press, grounding, no dodge animation in progress, no active lock, and
        // fireRate seconds elapsed since the last shot.
        if (LanvaNex.GetButtonDown("Slap") && Check_If_Grounded.isGrounded && CyclopsAnimatorScript.dodgeAnimationTimer <= 0 && firingLocked == false && Time.time > nextFire)
        {

            if (isFiring == false)
            {
                isFiring = true;

                firingLocked = true;
                Invoke("EndFiringLock", .8f);
                Invoke("SpawnProjectile", firingDelay);
                nextFire = Time.time + fireRate;

            }
            else
            {
                // If isFiring is still set from an earlier shot, the shot is deferred by 0.02 s
                // and goes through DelayedFire instead.
                Invoke("DelayedFire", .02f);
            }



        }

        // isFiring clears only after the lock ends, and then only when a key is held or an axis is
        // nonzero. Until that happens, the facing stays frozen.
        if (firingLocked == false)
        {
            if (Input.anyKey == true || xRaw != 0 || yRaw != 0)
            {
                isFiring = false;
            }
        }

    }

    void EndFiringLock()
    {
        firingLocked = false;
    }


    void SpawnProjectile()
    {

        myAudioSource.PlayOneShot(mySoundClip, .3f);
        // Down-diagonals (z = −1) spawn 0.7 local units out on each axis. Up-diagonals (z = 1)
        // spawn 0.7 on X and 0.49 on Z. Every other facing uses 1.12 on each nonzero axis. A (0,0)
        // facing spawns the projectile directly above the player with only vertical force.
        if (xFacing == 1 && zFacing == -1 || xFacing == -1 && zFacing == -1)
        {
            GameObject exGameObject = Instantiate(Projectile1, myTransform.TransformPoint(xFacing * .5f * offsetMultiplier, height, zFacing * .5f * offsetMultiplier), myTransform.rotation);
            // The spawn offset is in local space through TransformPoint, while the force is in
            // world space.
            exGameObject.GetComponent<Rigidbody>().AddForce(xFacing * diagonalPropulsionForce, verticalForce, zFacing * diagonalPropulsionForce, ForceMode.Impulse);
            Destroy(exGameObject, destroyTimer);

        }
        else if (xFacing == -1 && zFacing == 1 || xFacing == 1 && zFacing == 1)
        {
            GameObject exGameObject = Instantiate(Projectile1, myTransform.TransformPoint(xFacing * .5f * offsetMultiplier, height, zFacing * .35f * offsetMultiplier), myTransform.rotation);
            exGameObject.GetComponent<Rigidbody>().AddForce(xFacing * diagonalPropulsionForce, verticalForce, zFacing * diagonalPropulsionForce, ForceMode.Impulse);
            Destroy(exGameObject, destroyTimer);

        }
        else
        {
            GameObject exGameObject = Instantiate(Projectile1, myTransform.TransformPoint(xFacing * .8f * offsetMultiplier, height, zFacing * .8f * offsetMultiplier), myTransform.rotation);
            exGameObject.GetComponent<Rigidbody>().AddForce(xFacing * propulsionForce, verticalForce, zFacing * propulsionForce, ForceMode.Impulse);
            Destroy(exGameObject, destroyTimer);

        }


    }



}
