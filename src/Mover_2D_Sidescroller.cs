/*
 * Drives a 2D sidescroller character. Update reads keyboard and button input, sets the animator
 * parameters, starts jumps and spawns sword projectiles, while FixedUpdate applies horizontal
 * movement and limits velocity. Update stores the raw horizontal axis in hRaw for FixedUpdate, and
 * both read the static ground and wall flags of Check_If_Grounded_Sidescroller. facingRight and
 * the ability flags are static, so every instance shares them. Sound effects are requested by
 * setting static flags on LD40_AudioManagerScript.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

// ################################################################################
public class Mover_2D_Sidescroller : MonoBehaviour 
{
    // ################################################################################
    [HideInInspector] 
    public static bool facingRight = true;
    
    // ################################################################################
    public static bool rollingJumpAcquired, swordAcquired, bombAcquired, carpetAcquired; 
    
    // ################################################################################
    private float hRaw;
    /// <summary>
    /// Horizontal speed limit in both directions, since FixedUpdate clamps x velocity to the range
    /// from -maxSpeed to maxSpeed.
    /// </summary>
    private float maxSpeed = 2.0f; 
    private float initialMaxSpeed; 
    /// <summary>
    /// Minimum seconds between jumps; nextJump holds the earliest Time.time at which the next jump
    /// may start.
    /// </summary>
    private float jumpRate = 0.5f;
    private float nextJump;
    public float jumpSpeed = 5f;
    
    // ################################################################################
    private bool isJumping;
    private bool isFiring;
    
    // ################################################################################
    public GameObject swordPrefab;
    /// <summary>
    /// Impulse along x given to each sword clone; swordLifeTime is the number of seconds before the
    /// clone is destroyed.
    /// </summary>
    private float swordForce = 2.0f;
    private float swordLifeTime = 1.0f;  
    
    // ################################################################################
    private Transform myTransform;
    /// <summary>
    /// Cleared each frame and set while right is held, so right wins when both arrow keys are down.
    /// </summary>
    private bool inputGate = false;
    private float savedVelocityY; 
     
    // ################################################################################
    private Animator anim;
    private Rigidbody2D rb;
    
    // ################################################################################
    private float swordSpawnOffset = 0.2f;
   
    // ######################## START ##################################################
	void Start () {
        
        initialMaxSpeed = maxSpeed;
        myTransform = transform;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>(); 
	}
    // *_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_*_ 
    // ################################################################################
    
    // ######################## UPDATE ################################################
	void Update () {
        
        
        // NOTE! Temporary Ability Every Time Load on O
        if(Input.GetKeyDown("o")) {
            // Pressing O sets all four ability flags at once, and because they are static they
            // stay set for every instance.
            rollingJumpAcquired = true;
            swordAcquired = true;
            bombAcquired = true;
            carpetAcquired = true;
        
        }
        //----====----====----====----====----====----====----====----====----====
        inputGate = false;
        hRaw = Input.GetAxisRaw("Horizontal");
        
        // If right Key is Pressed and.... 
        if( Input.GetKey("right") ) {
            inputGate = true; 
            facingRight = true;
            // AnimNumber is 1 when facing right and 2 when facing left; ModeNumber is 1 while
            // either arrow key is held.
            anim.SetFloat("AnimNumber", 1); 
            anim.SetFloat("ModeNumber", 1);
        }
        // If left Key is Pressed and.... 
        if( Input.GetKey("left" ) &&  !inputGate ) { 
            facingRight = false;
            anim.SetFloat("AnimNumber", 2); 
            anim.SetFloat("ModeNumber", 1); 
        }
        //---
        if(!Input.GetKey("right") && !Input.GetKey("left")) {
            // ModeNumber falls back to 0 here, but the airborne and firing checks later in this
            // frame can still overwrite it.
            anim.SetFloat("ModeNumber", 0);
        }
        //---
        // Check Grounding
        if(!Check_If_Grounded_Sidescroller.isGrounded_Sidescroller) { 
            // Any time off the ground counts as jumping, falls included.
            isJumping = true; 
        } else {
            isJumping = false;
        }
        //---
        if( Input.GetButtonDown("Fly") && Check_If_Grounded_Sidescroller.isGrounded_Sidescroller && Time.time > nextJump) { 
            LD40_AudioManagerScript.jump_SEBool = true;
            if(rollingJumpAcquired) {
              rb.AddForce(new Vector2(0, jumpSpeed), ForceMode2D.Impulse);
              anim.Play("New State", -1, 0f ); 
              nextJump = Time.time + jumpRate;
            } else {
               rb.AddForce(new Vector2(0, jumpSpeed/1.5f), ForceMode2D.Impulse);
               anim.Play("New State", -1, 0f ); 
              nextJump = Time.time + jumpRate; 
            }
            
        }
        //---
        
        if( Input.GetButtonDown("Fire") && !isFiring  &&    swordAcquired      ) {  
            LD40_AudioManagerScript.sword_SEBool = true;
            isFiring = true; 
            // isFiring blocks further shots and forces ModeNumber 3 until resetFiringBool runs 0.2
            // seconds later; Invoke finds that method by its name string.
            Invoke("resetFiringBool", 0.2f); 
            anim.Play("New State", -1, 0f ); 
            if(facingRight) {
                // TransformPoint puts the spawn point 0.2 ahead and 0.8 up in this transform's
                // local space. The left branch mirrors the x offset, the force and the clone's x
                // scale.
                GameObject clonedProjectile = Instantiate(swordPrefab, myTransform.TransformPoint(swordSpawnOffset, 0.8f, 0), myTransform.rotation) ;
                clonedProjectile.GetComponent<Rigidbody2D>().AddForce(new Vector2(swordForce,0), ForceMode2D.Impulse);
                Destroy(clonedProjectile, swordLifeTime); 
            } else { 
                GameObject clonedProjectile = Instantiate(swordPrefab, myTransform.TransformPoint(swordSpawnOffset * -1, 0.8f, 0), myTransform.rotation) ;
                clonedProjectile.GetComponent<Rigidbody2D>().AddForce(new Vector2(swordForce * -1,0), ForceMode2D.Impulse); 
                clonedProjectile.transform.localScale = new Vector3(-1, 1, 1); 
                Destroy(clonedProjectile, swordLifeTime);
            }
        }
        //---
        // Then if Jumping Mode and not Firing
        if(isJumping && !isFiring ) { 
            // if you got the Magic Rug you do the Sommersault..
            if(rollingJumpAcquired) { 
            // Airborne ModeNumber is 2 with rollingJumpAcquired and 5 without it; the firing check
            // below runs last and overrides both.
            anim.SetFloat("ModeNumber", 2);
            }
            // if you don't have the Magic Rug, you do the Rolling jump.... 
            else {
              anim.SetFloat("ModeNumber", 5);  
            }
        }
        if(isFiring) {
            anim.SetFloat("ModeNumber", 3); 
        }
	}
    // ################################################################################
    private void FixedUpdate()
    {
        // Don't apply the horizontal input if you hitting a wall AND not grounded
        rb.AddForce(new Vector2(hRaw * maxSpeed, 0), ForceMode2D.Impulse);
        // The y velocity is captured here and written back by the final clamp, which limits only
        // x. For example, if the impulse pushes x to 3.5, it ends at 2.0.
        savedVelocityY = rb.velocity.y; 
     
        // The wall clamps apply only when at most one side reports a hit. Against an east wall
        // while airborne, x is held between -maxSpeed and 0, so the character can move away from
        // the wall but not into it; the west case mirrors this.
        if(Check_If_Grounded_Sidescroller.eastSideHit2D == false || Check_If_Grounded_Sidescroller.westSideHit2D == false) {
            if(Check_If_Grounded_Sidescroller.eastSideHit2D == true && Check_If_Grounded_Sidescroller.isGrounded_Sidescroller == false) { 
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x,-maxSpeed,0f), rb.velocity.y);
            }
            if(Check_If_Grounded_Sidescroller.westSideHit2D == true && Check_If_Grounded_Sidescroller.isGrounded_Sidescroller == false) { 
            rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x,0f, maxSpeed), rb.velocity.y);
            }
        }
        
        // Add Back Jump Force Fix... Remember we nuked y axis movement earlier...
        
        rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x,-maxSpeed, maxSpeed), savedVelocityY);
        
    }
    
    // ################################################################################
    private void resetFiringBool() {
        // Run by Invoke from Update; clearing isFiring allows the next shot and frees ModeNumber.
        isFiring = false; 
    }
    // ################################################################################
    private void resetJumpingBool() {
        isFiring = false; 
    }
   
    
    
}
