/*
 * Controls a 2D jetpack character. Arrow keys walk and turn it, and space jumps from the ground
 * or, after a fresh press in the air, fires a jet whose thrust direction comes from SFJ's clamped
 * angle. Update handles keys, facing, animator values and the flame object. FixedUpdate drains and
 * refills fuel, applies horizontal and thrust impulses and clamps velocity. Ground and wall
 * contact come from static flags on Check_If_Grounded_Jetman, and JetFlame being active marks the
 * jet as running.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mover_2D_Jetman : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance and any other class share one facing value.
    /// </summary>
    [HideInInspector]
    public static bool facingRight = true;
    public GameObject SFJ_Object;
    private SpriteFacingJetman SFJ;
    private Vector3 dir;

    private Animator anim;
    public float jumpSpeed = 5f;
    private float jumpRate = 0.5f;
    private float nextJump = 0.0f;
    public GameObject JetFlame;
    public float jetSpeedMult;

    private float jetSpeed = 1.25f;
    public float lanceAngle;
    private GameObject rotator;

    public float maxJetFuel;
    [HideInInspector]
    public float currentJetFuel;
    /// <summary>
    /// Grows by 0.02 per fixed step while the flame is off and feeds the tiered refill in
    /// FixedUpdate.
    /// </summary>
    private float timeSinceJet;
    /// <summary>
    /// Number of consecutive fixed steps spent airborne.
    /// </summary>
    private int offGroundTimer;

    /// <summary>
    /// True blocks the jet. It opens when space is pressed while airborne and closes on the ground
    /// once the flame is off, so the press that jumps never also fires the jet.
    /// </summary>
    private bool jetGate;

    private float airControl = 0.1f;
    private float initialAirControl;

    float hRaw;

    private float maxSpeed = 2f;
    private float initialMaxSpeed;
    private Rigidbody2D rb;

    private bool isJumping;
    private float savedVelocityY;

    public Slider fuelSlider;

    private bool isAttacking;

    // Use this for initialization
    void Start()
    {
        SFJ = SFJ_Object.GetComponent<SpriteFacingJetman>();
        rotator = this.gameObject.transform.GetChild(0).gameObject;
        initialMaxSpeed = maxSpeed;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        initialAirControl = airControl;

        if (fuelSlider)
        {
            fuelSlider.maxValue = maxJetFuel;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (fuelSlider)
        {
            fuelSlider.value = currentJetFuel;
        }

        if (Input.GetKeyDown("space") && Check_If_Grounded_Jetman.isGrounded_Jetman == false)
        {
            jetGate = false;
        }

        if (Check_If_Grounded_Jetman.isGrounded_Jetman)
        {
            airControl = initialAirControl;
            offGroundTimer = 0;

            if(JetFlame.activeSelf == false)
            {
                jetGate = true;
            }

        }

        if(Input.GetKey("space") && currentJetFuel > 1f && jetGate == false)
        {
            JetFlame.SetActive(true);
        }

        if (Input.GetKeyUp("space"))
        {
            JetFlame.SetActive(false);
        }

        hRaw = Input.GetAxisRaw("Horizontal");

        if ((Input.GetKey("right")))
        {
            // Turning around negates lanceAngle to mirror the child rotator; for example, 30
            // becomes -30.
            if (facingRight == false)
            {
                lanceAngle *= -1;
                rotator.transform.eulerAngles = new Vector3(0, 0, lanceAngle);
            }

            facingRight = true;

            // ModeNumber is 1 on the ground and 2 in the air, while AnimNumber keeps the last
            // direction.
            if (Check_If_Grounded_Jetman.isGrounded_Jetman)
            {
                anim.SetFloat("AnimNumber", 1);
                anim.SetFloat("ModeNumber", 1);
            }
            

            else
            {
                anim.SetFloat("AnimNumber", 1);
                anim.SetFloat("ModeNumber", 2);
            }
        }

        if ((Input.GetKey("left")))
        {
            if (facingRight == true)
            {
                lanceAngle *= -1;
                rotator.transform.eulerAngles = new Vector3(0, 0, lanceAngle);
            }

            facingRight = false;
            if (Check_If_Grounded_Jetman.isGrounded_Jetman)
            {
                anim.SetFloat("AnimNumber", 2);
                anim.SetFloat("ModeNumber", 1);
            }
            else
            {
                anim.SetFloat("AnimNumber", 2);
                anim.SetFloat("ModeNumber", 2);
            }
        }

        if (!Input.GetKey("right") && !Input.GetKey("left") && Check_If_Grounded_Jetman.isGrounded_Jetman)
        {
            anim.SetFloat("ModeNumber", 0);
        }

        // Airborne max speed is three times the ground value, for example 2 becomes 6.
        if (!Check_If_Grounded_Jetman.isGrounded_Jetman)
        {
            maxSpeed = initialMaxSpeed * 3f;
            isJumping = true;
        }

        else
        {
            maxSpeed = initialMaxSpeed;
            isJumping = false;
        }

        //Jump code, if/else rigidbody is used for Jetman and the jetman variant!
        if (Input.GetKeyDown("space") && Check_If_Grounded_Jetman.isGrounded_Jetman && Time.time > nextJump)
        {
            // Near-zero gravity gives half the jump impulse and gravity above 0.5 the full one; a
            // gravity scale between 0.1 and 0.5 gets no jump.
            if (rb.gravityScale < 0.1f)
            {
                rb.AddForce(new Vector2(0f, jumpSpeed / 2), ForceMode2D.Impulse);
                anim.SetFloat("ModeNumber", 2);
                nextJump = Time.time + jumpRate;
            }

            if (rb.gravityScale > 0.5f)
            {
                rb.AddForce(new Vector2(0f, jumpSpeed), ForceMode2D.Impulse);
                anim.SetFloat("ModeNumber", 2);
                nextJump = Time.time + jumpRate;
            }
        }

        if (isJumping)
        {
            anim.SetFloat("ModeNumber", 2);
        }

        if (currentJetFuel < 1f)
        {
            JetFlame.SetActive(false);
        }

        //JetDetachmentCheats:
        if (Input.GetKey("a"))
        {
            // Holding a or d turns the lance angle by 5 degrees every frame.
            lanceAngle += 5f;
            rotator.transform.eulerAngles = new Vector3(0, 0, lanceAngle);
        }

        if (Input.GetKey("d"))
        {
            lanceAngle -= 5f;
            rotator.transform.eulerAngles = new Vector3(0, 0, lanceAngle);
        }
    }

    void FixedUpdate()
    {
        if (Check_If_Grounded_Jetman.isGrounded_Jetman == false)
        {
            offGroundTimer += 1;
        }

        else
        {
            offGroundTimer = 0;
        }

        // Horizontal air control drops to zero after 50 airborne steps or under near-zero gravity.
        if (offGroundTimer > 50 || rb.gravityScale < 0.1f)
        {
            airControl = 0f;
        }

        else
        {
            airControl = initialAirControl;
        }

        if(JetFlame.activeSelf && currentJetFuel > 0f)
        {
            currentJetFuel -= 1f;
        }

        else if (currentJetFuel < maxJetFuel && timeSinceJet > 0.25f)
        {
            // These tiers stack: with no flame, fuel gains 0.2 per step after 0.25 s, 1.2 after
            // 0.75 s and 3.2 after 1.5 s.
            currentJetFuel += 0.2f;
        }

        if (currentJetFuel < maxJetFuel && timeSinceJet > 0.75f)
        {
            currentJetFuel += 1f;
        }

        if (currentJetFuel < maxJetFuel && timeSinceJet > 1.5f)
        {
            currentJetFuel += 2f;
        }

        if (JetFlame.activeSelf)
        {
            timeSinceJet = 0f;
        }

        else
        {
            timeSinceJet += 0.02f;
        }

        // The flame case and the jumping case both scale input by airControl; only a grounded body
        // without flame gets the full push.
        if (JetFlame.activeSelf)
        {
            rb.AddForce(new Vector2(hRaw * maxSpeed * airControl, 0), ForceMode2D.Impulse);
        }

        else if(isJumping && JetFlame.activeSelf == false)
        {
            rb.AddForce(new Vector2(hRaw * maxSpeed * airControl, 0), ForceMode2D.Impulse);
        }

        else
        {
            rb.AddForce(new Vector2(hRaw * maxSpeed, 0), ForceMode2D.Impulse);
        }
        

        savedVelocityY = rb.velocity.y;

        // Skipped when both sides report a hit. Otherwise an airborne body touching one wall has
        // its x speed clamped so it can only move away from that wall.
        if (Check_If_Grounded_Jetman.eastSideHit2D == false || Check_If_Grounded_Jetman.westSideHit2D == false)
        {
            if (Check_If_Grounded_Jetman.eastSideHit2D && !Check_If_Grounded_Jetman.isGrounded_Jetman)
            {
                rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeed, 0), rb.velocity.y);
            }

            if (Check_If_Grounded_Jetman.westSideHit2D && !Check_If_Grounded_Jetman.isGrounded_Jetman)
            {
                rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, 0, maxSpeed), rb.velocity.y);
            }
        }

        // After 20 airborne steps, vertical speed is also held between -maxSpeed and twice
        // maxSpeed, which is -6 to 12 when airborne maxSpeed is 6.
        if (offGroundTimer > 20)
        {
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeed, maxSpeed), Mathf.Clamp(rb.velocity.y, -maxSpeed, maxSpeed * 2f));
        }

        if (offGroundTimer <= 20)
        {
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -maxSpeed, maxSpeed), savedVelocityY);
        }

        // Thrust rotates Vector3.right by the clamped angle minus 90 degrees, so 90 pushes along
        // +x and 180 straight up. Each step adds jetSpeed times jetSpeedMult as an impulse.
        if (Input.GetKey("space") && currentJetFuel > 1f && jetGate == false)
        {
            dir = Quaternion.AngleAxis(SFJ.Jetman_AngleClamp - 90, Vector3.forward) * Vector3.right;
            rb.AddForce(dir * jetSpeed * jetSpeedMult, ForceMode2D.Impulse);
        }
    }
}
