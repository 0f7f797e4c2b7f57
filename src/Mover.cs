/*
 * Drives a 3D Rigidbody character from LanvaNex axis and button input. It covers walking and
 * running, jumping with a short grounded grace period, gliding, a grounded dodge, and an air dash
 * that can turn into a longer prone dash, with sounds for each. Update reads input, starts actions
 * and schedules their ends through Invoke. FixedUpdate applies VelocityChange forces and then
 * clamps horizontal speed to maxSpeed. The grace flag moverDelayedGroundedBool, rather than the
 * raw ground check, decides most grounded behaviour. Static dash flags and the ORK variable
 * IgnoreBattle are written here, and twinStickScript's firing state zeroes or blocks input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ORKFramework;

public class Mover : MonoBehaviour
{
    private float stepTimer = 0.55f;

    private bool step_SE_bool = true;
    private bool fall_SE_bool = true;

    public float stepVol;
    public float dodgeVol;
    public float jumpVol;
    public float fallVol;

    private bool airDashglide_GO_Creation_bool;
    public GameObject myProneAirDashSoundPrefab;
    private float fallSE_Timer;
    private bool glide_GO_Creation_bool;
    public GameObject myGlideSoundPrefab;

    /// <summary>
    /// Picks between stepSound and stepSound1; ResetStepSEBool flips it after every footstep.
    /// </summary>
    private bool step_Chooser_Bool = false;
    public AudioClip stepSound;
    public AudioClip stepSound1;
    public AudioClip fallSound;
    public AudioClip jumpSound;
    public AudioClip dodgeSound;
    private AudioSource myAudioSource;

    public bool slowFall = false;
    public float SlowFallAmount;
    public float runMultiplier = 2f;
    public float dodgeMultiplier = 2f;
    public float airDashMultiplier = 3f;
    public static bool isDodging = false;
    public static bool runningJump = false;
    public static bool isAirDashing = false;
    public static bool isAirDashingProne = false;
    /// <summary>
    /// Set when a dodge or air dash starts and cleared only when Dodge is released, so holding the
    /// button never starts a second one.
    /// </summary>
    private bool dodgePressed = false;
    private float dodgeTimer = 0f;
    /// <summary>
    /// Cooldown measured in FixedUpdate steps; dodgeTimer counts up by one per step, so a new dodge
    /// is allowed 50 steps after the last.
    /// </summary>
    private float nextDodge = 50f;

    public float flySpeed = 50f;

    private int xRaw;
    private int yRaw;
    /// <summary>
    /// Input direction captured when a dodge or air dash starts, so the dash keeps its heading
    /// whatever the stick does afterwards.
    /// </summary>
    private int dodgeXRaw;
    private int dodgeYRaw;

    public float maxSpeed;
    public float initialMaxSpeed;
    /// <summary>
    /// Only ever 0 or 1; it becomes 1 when either axis is non-zero.
    /// </summary>
    private int inputQuantity = 0;
    private Rigidbody rb;
    public float jumpSpeed = 1f;
    private float saveVelocityY;

    public float flightGauge = 100;
    private float initialFlightGauge;

    private CapsuleCollider capsCol;
    private bool airDashBool;
    private float longDashTimer;
    /// <summary>
    /// Prone dash length in FixedUpdate steps before EndProneAirDash is forced.
    /// </summary>
    private float maxLongDashDuration = 65f;

    private float jumpRate = 0.5f;
    private float nextJump = 0.0f;

    private After_Image afterImage;

    /// <summary>
    /// True while grounded and for about ten fixed steps after leaving the ground. FixedUpdate adds
    /// 0.1 per airborne step to moverDelayedGroundedTimer and clears this flag once the timer
    /// passes moverDelayedGroundedTimeLimit.
    /// </summary>
    public bool moverDelayedGroundedBool;
    private float moverDelayedGroundedTimer;
    private float moverDelayedGroundedTimeLimit = 1f;

    public Slider flightSlider;

    private SpriteRenderer spRend;
    public List<Collider> ignoredColliders = new List<Collider>();

    private TwinStickProjectile twinStickScript;

    private float savedYPosition;
    private float yVelocity;
    private float stuckThreshold = 0.01f;
    private float yVelocityUpwardsNudge = 0.2f;
    public float stuckTimer;

    /// <summary>
    /// Counts consecutive FixedUpdate steps in which height changed by less than stuckThreshold,
    /// capped at 1000. The count resets on any larger move and during any dodge or dash. For
    /// example, sinking 0.005 per step keeps counting, while 0.02 resets it to zero.
    /// </summary>
    private void StuckCheck()
    {
        if(isAirDashingProne == false && isAirDashing == false && isDodging == false)
        {
            // Positive when moving down, since it is the previous height minus the current one.
            yVelocity = savedYPosition - transform.position.y;
            savedYPosition = transform.position.y;

            if (yVelocity > -stuckThreshold && yVelocity < stuckThreshold)
            {
                if (stuckTimer < 1000f)
                {
                    stuckTimer += 1f;
                }
            }
            else
            {
                stuckTimer = 0f;
            }
        }
        else
        {
            stuckTimer = 0f;
        }

    }

    /// <summary>
    /// Invoked when the footstep interval ends; it re-enables the next step and swaps which clip
    /// that step uses.
    /// </summary>
    private void ResetStepSEBool()
    {
        step_SE_bool = true;
        
        if(step_Chooser_Bool == true)
        {
            step_Chooser_Bool = false;
        }
        else if(step_Chooser_Bool == false)
        {
            step_Chooser_Bool = true;
        }
    }

    private void ResetFallSEBool()
    {
        fall_SE_bool = true;
    }

    // Use this for initialization
    void Start()
    {
        twinStickScript = GetComponent<TwinStickProjectile>();
        myAudioSource = GetComponent<AudioSource>();
        spRend = GetComponentInChildren<SpriteRenderer>();
        afterImage = GetComponentInChildren<After_Image>();
        rb = GetComponent<Rigidbody>();
        initialMaxSpeed = maxSpeed;
        initialFlightGauge = flightGauge;
        capsCol = GetComponent<CapsuleCollider>();
        // Static flags outlive any one instance, so they are cleared here in case an earlier
        // object left a dodge or dash running.
        isDodging = false;
        isAirDashing = false;
        dodgePressed = false;
        isAirDashingProne = false;

        if (flightSlider)
        {
            flightSlider.maxValue = initialFlightGauge;
        }
    }

    private void OnDisable()
    {
        // Very high drag holds the body nearly still while this component is off; OnEnable
        // restores the drag of 1 used elsewhere.
        GetComponent<Rigidbody>().drag = 10000f;
    }

    private void OnEnable()
    {
        GetComponent<Rigidbody>().drag = 1f;
    }

    /// <summary>
    /// During a dodge, each enemy collider touched is disabled so the player passes through it, and
    /// it is stored for ResetCollision to re-enable.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        if ((col.gameObject.CompareTag("Enemy") && isDodging == true))
        {
            col.gameObject.GetComponent<Collider>().enabled = false;
            ignoredColliders.Add(col.gameObject.GetComponent<Collider>());
        }
    }

    private void ResetCollision()
    {
        foreach(Collider col in ignoredColliders)
        {
            // Skips colliders whose objects were destroyed during the dodge.
            if (col != null)
            {
                col.enabled = true;
            }
        }

        ignoredColliders.Clear();
    }

    void Update()
    {

        if (Check_If_Grounded.isGrounded)
        {
            moverDelayedGroundedBool = true;

            // While grounded, the timer drains by 0.2 per frame. A jump sets it to 2, so about
            // five grounded frames must pass before FixedUpdate stops clearing the grace flag.
            // This keeps frames that still touch the ground just after takeoff from re-enabling
            // the flag.
            if(moverDelayedGroundedTimer > 0f)
            {
                moverDelayedGroundedTimer -= 0.2f;
            }
        }

        //Input Stuff
        xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
        yRaw = LanvaNex.GetAxisInt("VerticalAxis");

        // Movement input is dropped while firing; FixedUpdate then sees no input and, when
        // grounded, stops horizontal motion.
        if (twinStickScript.isFiring == true)
        {
            xRaw = 0;
            yRaw = 0;
        }

        //JUMPO
        if (LanvaNex.GetButtonDown("Jump") && moverDelayedGroundedBool == true && Time.time > nextJump && twinStickScript.firingLocked == false)
        {
            myAudioSource.PlayOneShot(jumpSound, jumpVol);
            // Vertical velocity is zeroed first so every jump gets the same impulse result whether
            // the body was rising or falling.
            rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
            rb.AddForce(0f, jumpSpeed, 0f, ForceMode.Impulse);
            nextJump = Time.time + jumpRate;
            moverDelayedGroundedBool = false;
            // Putting the timer above the limit keeps the grace flag off in the next FixedUpdate,
            // even if the ground check still reports contact.
            moverDelayedGroundedTimer = moverDelayedGroundedTimeLimit + 1f;

            if (LanvaNex.GetButton("Run"))
            {
                runningJump = true;
            }
        }

        if (flightSlider)
        {
            flightSlider.value = flightGauge;
        }

        // Gliding needs slowFall or the ORK variable GlideBool. Drag rises to SlowFallAmount only
        // while airborne, falling faster than 0.1 downward and holding Jump.
        if (slowFall == true || ORK.Game.Variables.Check("GlideBool", true))
        {
            if (!moverDelayedGroundedBool && (rb.velocity.y <= -0.1f) && LanvaNex.GetButton("Jump"))
            {
                rb.drag = SlowFallAmount;

                //glideSE Instaniator
                if (glide_GO_Creation_bool == true)
                {
                    // The glide sound object spawns once per glide; the flag re-enables whenever
                    // the glide conditions fail.
                    glide_GO_Creation_bool = false;
                    Instantiate(myGlideSoundPrefab, transform.position, transform.rotation);
                }
            }
            else
            {
                rb.drag = 1f;
                glide_GO_Creation_bool = true;
            }
        }

        // The prone dash sound spawns once; its flag is re-enabled only when the grace flag is set
        // again on landing.
        if (isAirDashingProne == true && airDashglide_GO_Creation_bool == true)
        {
            airDashglide_GO_Creation_bool = false;
            Instantiate(myProneAirDashSoundPrefab, transform.position, transform.rotation);
        }

        if (moverDelayedGroundedBool)
        {
            airDashglide_GO_Creation_bool = true;
            // Allows only one air dash per time in the air.
            airDashBool = false;
            longDashTimer = 0f;
            //Fall_SE
            if (fall_SE_bool == true && fallSE_Timer >= 1f)
            {
                // fallSE_Timer grows by 0.1 per airborne frame, so the landing sound needs at
                // least ten airborne frames. Because && binds tighter than ||, the sound is
                // skipped only when a glide is available and Jump is still held.
                if(ORK.Game.Variables.Check("GlideBool", true) == false && slowFall == false || !LanvaNex.GetButton("Jump"))
                {
                    if (Check_If_Grounded.wallHit == false)
                    {
                        myAudioSource.PlayOneShot(fallSound, fallVol);
                        fall_SE_bool = false;
                        Invoke("ResetFallSEBool", 1f);
                    }
                }
            }

            fallSE_Timer = 0f;

            // runningJump stays set after landing until the jump cooldown has passed.
            if (Time.time > nextJump)
            {
                runningJump = false;
            }

            //Flight Gauge Adjuster
            if (flightGauge < initialFlightGauge)
            {
                flightGauge += 1;
            }

            //initialize Speed
            maxSpeed = initialMaxSpeed;


            //If player inputs the dash-glide after a jump, the glide is properly negated if the landing is made as fast as the imputing.
            //This check must only happen while grounded, thus sits here in the code!
            if (slowFall == true)
            {
                rb.drag = 1f;
            }
        }

        //Fall_SE_positive_timer
        else
        {
            fallSE_Timer += 0.1f;
        }

        inputQuantity = 0;

        if (xRaw != 0 || yRaw != 0)
        {
            inputQuantity += 1;
        }

        //FallingSlipFix
        if (inputQuantity > 0)
        {
            // Friction is low while there is input and high without it; FixedUpdate also zeroes
            // idle horizontal velocity on the ground.
            capsCol.material.dynamicFriction = 0.2f;
            capsCol.material.staticFriction = 0.2f;
        }

        if (inputQuantity == 0)
        {
            capsCol.material.dynamicFriction = 0.8f;
            capsCol.material.staticFriction = 0.8f;
        }

        //Footstep Code!
        if (inputQuantity > 0 && step_SE_bool == true && moverDelayedGroundedBool == true && isDodging == false && twinStickScript.firingLocked == false)
        {
            if (LanvaNex.GetButton("Run"))
            {
                stepTimer = 0.4f;
            }
            else
            {
                stepTimer = 0.55f;
            }

            if (step_Chooser_Bool == true)
            {
                myAudioSource.PlayOneShot(stepSound, stepVol);
            }
            else if (step_Chooser_Bool == false)
            {
                myAudioSource.PlayOneShot(stepSound1, stepVol);
            }

            // One footstep per interval: playing clears step_SE_bool, and this Invoke re-enables
            // it after 0.4 s when running or 0.55 s when walking.
            Invoke("ResetStepSEBool", stepTimer);
            step_SE_bool = false;
        }

        // Run speed applies only under the grace flag. It builds on the reset to initialMaxSpeed
        // done in the grounded block earlier this frame, so dash speeds do not linger.
        if(LanvaNex.GetButton("Run") && moverDelayedGroundedBool == true && twinStickScript.firingLocked == false)
        {
            maxSpeed = initialMaxSpeed * runMultiplier;
        }

        // Uses the raw ground check rather than the grace flag, and needs input so the stored
        // direction is not zero.
        if (LanvaNex.GetButton("Dodge") && Check_If_Grounded.isGrounded == true && isDodging == false && dodgePressed == false &&
           inputQuantity > 0 && dodgeTimer >= nextDodge && twinStickScript.firingLocked == false)
        {
            myAudioSource.PlayOneShot(dodgeSound, dodgeVol);
            dodgeTimer = 0f;
            dodgeXRaw = xRaw;
            dodgeYRaw = yRaw;
            isDodging = true;
            dodgePressed = true;
            afterImage.enabled = true;
            Invoke("SetIsDodgingToFalse", 0.5f);
            // IgnoreBattle stays true until SetIsDodgingToFalse clears it 0.5 s later.
            ORK.Game.Variables.Set("IgnoreBattle", true);
        }

        // The air dash needs the ORK variable AirDashBool, an airborne body and no earlier air
        // dash during this time in the air.
        if (LanvaNex.GetButton("Dodge") && Check_If_Grounded.isGrounded == false && isDodging == false && isAirDashing == false && dodgePressed == false
            && inputQuantity > 0 && dodgeTimer >= nextDodge && isAirDashingProne == false && twinStickScript.firingLocked == false && airDashBool == false  
            && ORK.Game.Variables.Check("AirDashBool", true) == true)
        {
            // Forcing the grace flag off stops FixedUpdate from treating the player as landed and
            // ending the dash at once.
            moverDelayedGroundedTimer = moverDelayedGroundedTimeLimit + 1f;
            moverDelayedGroundedBool = false;
            airDashBool = true;
            myAudioSource.PlayOneShot(dodgeSound, dodgeVol);
            dodgeTimer = 0f;
            dodgeXRaw = xRaw;
            dodgeYRaw = yRaw;
            isAirDashing = true;
            dodgePressed = true;
            afterImage.enabled = true;
            // After 0.35 s, SetIsAirDashingToFalse either ends the dash or, if Dodge is still
            // held, turns it into a prone dash.
            Invoke("SetIsAirDashingToFalse", 0.35f);
            ORK.Game.Variables.Set("IgnoreBattle", true);
            // Freezing Y position keeps the dash level; the freeze is lifted only once no dash is
            // active.
            rb.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        }

        if(LanvaNex.GetButtonUp("Dodge"))
        {
            dodgePressed = false;
        }

        // Releasing Dodge ends a prone dash early; otherwise maxLongDashDuration ends it.
        if (LanvaNex.GetButtonUp("Dodge") && isAirDashingProne == true)
        {
            EndProneAirDash();
        }

        // Resets constraints every frame without a dash, which also clears the Y freeze an air
        // dash set.
        if(isAirDashingProne == false && isAirDashing == false)
        {
            rb.constraints = RigidbodyConstraints.FreezeRotation;
        }
    }

    void FixedUpdate()
    {
        // Counts airborne steps while the grace flag is still on; at 0.1 per step the limit of 1
        // is passed after about ten steps.
        if(Check_If_Grounded.isGrounded == false && moverDelayedGroundedBool == true)
        {
            moverDelayedGroundedTimer += 0.1f;
        }

        if(moverDelayedGroundedTimer > moverDelayedGroundedTimeLimit)
        {
            moverDelayedGroundedBool = false;
        }

        StuckCheck();

        // dodgeTimer stops at nextDodge, so the dodge checks compare against exactly 50.
        if(dodgeTimer < nextDodge)
        {
            dodgeTimer += 1f;
        }

        //Movement Parser System Stuffs!
        if (moverDelayedGroundedBool)
        {
            // Touching down during either air dash ends it and leaves maxSpeed at run speed for
            // the rest of this step.
            if (isAirDashing || isAirDashingProne)
            {
                ORK.Game.Variables.Set("IgnoreBattle", false);
                isAirDashingProne = false;
                isAirDashing = false;
                rb.constraints = RigidbodyConstraints.FreezeRotation;
                maxSpeed = initialMaxSpeed * runMultiplier;
                spRend.color = Color.white;
                afterImage.enabled = false;
            }

            if (isDodging)
            {
                // A dodge moves along the stored direction at initialMaxSpeed times
                // dodgeMultiplier, for example 5 × 2 = 10.
                maxSpeed = initialMaxSpeed * dodgeMultiplier;
                rb.AddForce(dodgeXRaw * maxSpeed, 0, dodgeYRaw * maxSpeed, ForceMode.VelocityChange);
            }
            else
            {
                rb.AddForce(xRaw * maxSpeed, 0, yRaw * maxSpeed, ForceMode.VelocityChange);
            }
        }

        else
        {
            if (isAirDashing)
            {

                // For example, initialMaxSpeed 5 with airDashMultiplier 3 gives 15 for the air
                // dash and 22.5 for the prone dash.
                maxSpeed = initialMaxSpeed * airDashMultiplier;
                rb.AddForce(dodgeXRaw * maxSpeed, 0, dodgeYRaw * maxSpeed, ForceMode.VelocityChange);
            }

            // While isAirDashing is true this test fails, so the else branch also adds the current
            // input at the dash speed.
            if(isAirDashingProne && !isAirDashing)
            {
                longDashTimer += 1f;
                maxSpeed = (initialMaxSpeed * airDashMultiplier) * 1.5f;
                rb.AddForce(dodgeXRaw * maxSpeed, 0, dodgeYRaw * maxSpeed, ForceMode.VelocityChange);

                if(longDashTimer > maxLongDashDuration)
                {
                    EndProneAirDash();
                }
            }

            else
            {
                // While airborne, input toward a side that reports a wall hit is dropped; the axes
                // are integers, so 0.9 only matches 1 and -1.
                if (Check_If_Grounded.eastSideHit == true && xRaw >= 0.9f)
                {
                    xRaw = 0;
                }

                if (Check_If_Grounded.westSideHit == true && xRaw <= -0.9f)
                {
                    xRaw = 0;
                }

                if (Check_If_Grounded.northSideHit == true && yRaw >= 0.9f)
                {
                    yRaw = 0;
                }

                if (Check_If_Grounded.southSideHit == true && yRaw <= -0.9f)
                {
                    yRaw = 0;
                }

                rb.AddForce(xRaw * maxSpeed, 0, yRaw * maxSpeed, ForceMode.VelocityChange);
            }

        }


        //Speed Clamping
        saveVelocityY = rb.velocity.y;
        // Clamps horizontal speed to maxSpeed and keeps vertical speed. With maxSpeed 5, a
        // diagonal push from rest gives (5, 5), which is clamped to about (3.54, 3.54), so
        // diagonals are no faster.
        rb.velocity = Vector3.ClampMagnitude(new Vector3(rb.velocity.x, 0f, rb.velocity.z), maxSpeed); //DON"T USE THIS WITH EXTERNAL FORCES!
        if (moverDelayedGroundedBool)
        {
            // While the grace flag is on, 0.2 is added upward every step.
            rb.velocity = new Vector3(rb.velocity.x, saveVelocityY + yVelocityUpwardsNudge, rb.velocity.z);
        }
        else
        {
            rb.velocity = new Vector3(rb.velocity.x, saveVelocityY, rb.velocity.z);
        }

        // With no input on the ground, horizontal velocity drops straight to zero so the player
        // stops at once.
        if (xRaw == 0 && yRaw == 0 && moverDelayedGroundedBool == true)
        {
            rb.velocity = new Vector3(0f, saveVelocityY, 0f);
        }
    }

    /// <summary>
    /// Invoked 0.5 s after a dodge starts; it re-enables enemy colliders passed through and clears
    /// the dodge state.
    /// </summary>
    void SetIsDodgingToFalse()
    {
        ResetCollision();
        ORK.Game.Variables.Set("IgnoreBattle", false);
        spRend.color = Color.white;
        afterImage.enabled = false;
        isDodging = false;
    }

    /// <summary>
    /// Invoked 0.35 s after an air dash starts. If Dodge is held and the grace flag is off, it
    /// hands over to the prone dash and keeps the Y freeze. Otherwise it ends the dash and sets run
    /// speed.
    /// </summary>
    void SetIsAirDashingToFalse()
    {
        if (LanvaNex.GetButton("Dodge") == true)
        {
            isAirDashing = false;
            if (moverDelayedGroundedBool == false)
            {
                isAirDashingProne = true;
            }
            afterImage.enabled = false;
            ORK.Game.Variables.Set("IgnoreBattle", false);
            spRend.color = Color.white;
        }

        else
        {
            ORK.Game.Variables.Set("IgnoreBattle", false);
            maxSpeed = initialMaxSpeed * runMultiplier;
            spRend.color = Color.white;
            afterImage.enabled = false;
            isAirDashing = false;
            rb.constraints = RigidbodyConstraints.FreezeRotation;
        }
    }

    /// <summary>
    /// Ends a prone dash; called on Dodge release or from FixedUpdate once longDashTimer passes
    /// maxLongDashDuration.
    /// </summary>
    void EndProneAirDash()
    {
        ORK.Game.Variables.Set("IgnoreBattle", false);
        maxSpeed = initialMaxSpeed * runMultiplier;
        spRend.color = Color.white;
        afterImage.enabled = false;
        isAirDashingProne = false;
        isAirDashing = false;
        rb.constraints = RigidbodyConstraints.FreezeRotation;

    }
}
