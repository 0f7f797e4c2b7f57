/*
 * Makes an NPC hop around on a Rigidbody. Awake caches the capsule and a ground-probe radius, and
 * Start begins a ground check every 0.1 s after a random 0–2 s delay. When the probe sphere below
 * the capsule hits myLayerMask, the check arms a jump. The jump fires once Time.time passes
 * nextJump, which then moves jumpRate seconds ahead. Each jump adds an upward impulse and a random
 * yaw, and with randomBumpOn it may re-roll a sideways push that FixedUpdate applies each step
 * before capping horizontal speed; Update picks the rising or falling animator mode.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.AI;

public class NPC_JumpScript : MonoBehaviour {

    public float bottom = 0.3f;
    public bool animated = true;
    public float maximumTimeWithoutJumping = 4f;
    public float jumpForce = 5f;
    public float jumpRate = 2f;
    private float randomAmount = 8f;
    private float nextRandom = 3f;
    public float maxHorizontalSpeed = 2f;

    Rigidbody rb;
    Animator anim;
    float radius;
    Vector3 pos;
    private CapsuleCollider capsule;
    public LayerMask myLayerMask;
    private float timeSinceJump;
    public bool randomBumpOn;
    [HideInInspector]
    public bool bottomHit;
    private bool doThisOnce;
    private float nextJump;
    private float randomX;
    private float randomZ;
    private int randomTimer;
    private int randomOnOff;
    private float initialJumpForce;
    private float saveVelocityY;

    // Use this for initialization
    void Start () {
        initialJumpForce = jumpForce;
        rb = GetComponent<Rigidbody>();
        anim = GetComponentInChildren<Animator>();

        InvokeRepeating("GroundCheck", Random.Range(0f,2f), 0.1f);
        // Int Random.Range gives -3 to 2, so the first bump re-roll comes after 1 to 6 jumps, then
        // every 3.
        randomTimer = Random.Range(-3, 3);
    }
	
    void Jump()
    {
        timeSinceJump = 0f;
        rb.AddForce(0, jumpForce, 0, ForceMode.Impulse);
        transform.Rotate(new Vector3(0, Random.Range(0, 360), 0));

        if (randomBumpOn)
        {
            randomTimer = randomTimer + 1;
            if (randomTimer >= nextRandom)
            {
                SetRandomAmount();
                randomTimer = 0;
            }
        }
    }

    void SetRandomAmount()
    {
        randomX = Random.Range(-randomAmount, randomAmount);
        randomZ = Random.Range(-randomAmount, randomAmount);
        // randomOnOff is 0 or 1, so about half of re-rolls turn the push off.
        randomOnOff = Random.Range(0, 2);
    }

    private void Update()
    {
        // Vertical speeds within ±0.5 leave the mode unchanged; GroundCheck sets 0 on landing.
        if (rb.velocity.y < -0.5f)
        {
            anim.SetFloat("ModeNumber", 5);
        }
        if (rb.velocity.y > 0.5f)
        {
            anim.SetFloat("ModeNumber", 9);
        }
    }
    // Update is called once per frame
    void FixedUpdate ()
    {
        timeSinceJump = timeSinceJump + 0.01f;
        if (randomBumpOn && randomOnOff == 1)
        {
            rb.AddForce(randomX, 0, randomZ, ForceMode.VelocityChange);
        }

        ClampHorizontalVelocity();
    }

    private void ClampHorizontalVelocity()
    {
        saveVelocityY = rb.velocity.y;
        // Clamps only the x–z part and then restores y: (3, -1, 4) with a limit of 2 becomes (1.2,
        // -1, 1.6).
        rb.velocity = Vector3.ClampMagnitude(new Vector3(rb.velocity.x, 0f, rb.velocity.z), maxHorizontalSpeed);
        rb.velocity = new Vector3(rb.velocity.x, saveVelocityY, rb.velocity.z);
    }

    private void SetJumpHeight()
    {
        if (jumpForce == initialJumpForce)
        {
            jumpForce = initialJumpForce * 2f;
        }
        else
        {
            jumpForce = initialJumpForce;
        }
    }
    
    private void GroundCheck()
    {
        //VERY IMPORTANT NOTE, the jump occillator needs to be directly in the parents channel level on the hierarchy, or in a lower
        //level with no extra parents, in order for this script to detect the ground correctly.

        bottomHit = false;
        // Uses capsule and radius cached in Awake; the sphere sits bottom units below the
        // capsule's transform.
        pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
        bottomHit = Physics.CheckSphere(pos, radius, myLayerMask);

        if (bottomHit == true)
        {
            anim.SetFloat("ModeNumber", 0);
            doThisOnce = true;
        }

        // doThisOnce stays armed after landing, so a jump held back by jumpRate fires on a later
        // check.
        if (doThisOnce && Time.time > nextJump == true)
        {
            nextJump = Time.time + jumpRate;
            doThisOnce = false;
            Jump();
        }
    }

    void OnDrawGizmos()
    {
        // Recomputed here so the editor gizmo shows the probe even outside play mode.
        capsule = GetComponent<CapsuleCollider>();
        radius = GetComponent<CapsuleCollider>().radius * 0.8f;
        pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
         
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(pos, radius);
    }
    void Awake()
    {
        capsule = GetComponent<CapsuleCollider>();
        radius = GetComponent<CapsuleCollider>().radius * 0.8f;
        pos = new Vector3(capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
    }
}
