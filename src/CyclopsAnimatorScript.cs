/*
 * Drives the player sprite's Animator each frame from input, ground contact and the static dodge
 * and dash flags on Mover. "ArrowDown" is reset to 0 at the start of each frame. Later checks
 * overwrite it in a fixed order: movement, airborne, firing, dodge or air dash, then prone air
 * dash, so the last match wins. "AnimNumber" picks the sprite direction from the hRaw/vRaw pair.
 * While firing, that pair is replaced by TwinStickProjectile's facing. isFalling and
 * dodgeAnimationTimer are static, so every instance shares them.
 */
using UnityEngine;


public class CyclopsAnimatorScript : MonoBehaviour {

	private bool beganFiringAnimation;

	private int hRaw;
	private int vRaw;
	private int offGroundTimer;

	public static float dodgeAnimationTimer;

	private Animator anim;
	private Rigidbody rb;

	private TwinStickProjectile twinStickScript;

	public static bool isFalling = false;


	// Use this for initialization
	void Start () {

		twinStickScript = GetComponentInParent<TwinStickProjectile> ();
		anim = GetComponent<Animator> ();
		rb = GetComponentInParent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {

		// While control is blocked the animator keeps whatever parameters it had last frame.
		if (ORKFramework.ORK.Control.Blocked)
			return;

		anim.SetFloat ("ArrowDown", 0);


		hRaw = LanvaNex.GetAxisInt ("HorizontalAxis");
		vRaw = LanvaNex.GetAxisInt ("VerticalAxis");

		// hRaw and vRaw are ints, so these comparisons only test for non-zero input.
		if (hRaw > 0.1f || hRaw < -0.1f || vRaw > 0.1f || vRaw < -0.1f) {
			// offGroundTimer is zero whenever grounded, so the walk and run values apply on the
			// ground and during the first five airborne frames.
			if (offGroundTimer < 5) {
				// The sum is zero only when hRaw equals minus twice vRaw; for hRaw 1 and vRaw 1 it
				// is 3, so walk or run is set.
				if (vRaw + vRaw + hRaw != 0) {
					if (LanvaNex.GetButton ("Run")) {
						anim.SetFloat ("ArrowDown", 7);
					} else {
						anim.SetFloat ("ArrowDown", 1);
					}
				}
			}
		}

		if (!Check_If_Grounded.isGrounded) {
			// Counts frames, not seconds, so the airborne values below appear only after six
			// frames off the ground.
			offGroundTimer++;
			if (Mover.runningJump && !Check_If_Grounded.wallHit && offGroundTimer > 5) {
				anim.SetFloat ("ArrowDown", 4);
			} else if (offGroundTimer > 5) {
				anim.SetFloat ("ArrowDown", 9);
			}

			if (rb.velocity.y < -5 && offGroundTimer > 5) {
				anim.SetFloat ("ArrowDown", 5);
				isFalling = true;
			}
			// These checks overwrite one another in order: rising at velocity 1 with Jump held and
			// no running jump first sets 2, then ends at 9.
			if (rb.velocity.y > -5 && offGroundTimer > 5) {
				if (LanvaNex.GetButton ("Jump")) {
					anim.SetFloat ("ArrowDown", 2);
				}
			}
			if (rb.velocity.y > -3 && offGroundTimer > 5) {
				if (Mover.runningJump && !Check_If_Grounded.wallHit) {
					anim.SetFloat ("ArrowDown", 4);
				}
			}
			if (rb.velocity.y > 0 && offGroundTimer > 5 && !Mover.runningJump) {
				anim.SetFloat ("ArrowDown", 9);
			}

		}	
		if (Check_If_Grounded.isGrounded) {
			offGroundTimer = 0; 
			isFalling = false;
		}




		if (twinStickScript.isFiring) {
			hRaw = TwinStickProjectile.xFacing;
			vRaw = TwinStickProjectile.zFacing;

			anim.SetFloat ("ArrowDown", 6);

			// Restarts the clip once per burst; the flag clears only when neither isFiring nor
			// firingLocked is set.
			if (!beganFiringAnimation) {
				anim.Play ("Default", -1, 0);	
				beganFiringAnimation = true;
			}
			
		}

		if (!twinStickScript.isFiring && !twinStickScript.firingLocked) {
			beganFiringAnimation = false;
		}

		if (dodgeAnimationTimer > 0) {
			dodgeAnimationTimer -= Time.deltaTime * 1;

			if (Mover.isDodging) {
				anim.SetFloat ("ArrowDown", 8);
			} else if (Mover.isAirDashing) {
				anim.SetFloat ("ArrowDown", 12);
			}
		}

		if (Mover.isAirDashingProne) {
			anim.SetFloat ("ArrowDown", 13);
		}
				


		// This runs after the countdown, so a new dodge sets 0.6 now and the dodge value shows
		// from the next frame.
		if (Mover.isDodging && dodgeAnimationTimer <= 0) {
			dodgeAnimationTimer = 0.6f;
		}

		// The dash direction is written once at dash start; the block below skips while dashing,
		// so it stays fixed.
		if (Mover.isAirDashing && dodgeAnimationTimer <= 0) {
			if (hRaw == 0 && vRaw == -1) {anim.SetFloat ("AnimNumber", 2);}
			if (hRaw == -1 && vRaw == -1) {anim.SetFloat ("AnimNumber", 1);}
			if (hRaw == -1 && vRaw == 0) {anim.SetFloat ("AnimNumber", 4);}
			if (hRaw == -1 && vRaw == 1) {anim.SetFloat ("AnimNumber", 7);}
			if (hRaw == 0 && vRaw == 1) {anim.SetFloat ("AnimNumber", 8);}
			if (hRaw == 1 && vRaw == 1) {anim.SetFloat ("AnimNumber", 9);}
			if (hRaw == 1 && vRaw == 0) {anim.SetFloat ("AnimNumber", 6);}
			if (hRaw == 1 && vRaw == -1) {anim.SetFloat ("AnimNumber", 3);}
			dodgeAnimationTimer = 0.4f;
		}


		// A (0,0) pair matches none of these, so the previous direction is kept when input stops.
		if (!Mover.isAirDashing && !Mover.isAirDashingProne) {
			if (hRaw == 0 && vRaw == -1) {anim.SetFloat ("AnimNumber", 2);}
			if (hRaw == -1 && vRaw == -1) {anim.SetFloat ("AnimNumber", 1);}
			if (hRaw == -1 && vRaw == 0) {anim.SetFloat ("AnimNumber", 4);}
			if (hRaw == -1 && vRaw == 1) {anim.SetFloat ("AnimNumber", 7);}
			if (hRaw == 0 && vRaw == 1) {anim.SetFloat ("AnimNumber", 8);}
			if (hRaw == 1 && vRaw == 1) {anim.SetFloat ("AnimNumber", 9);}
			if (hRaw == 1 && vRaw == 0) {anim.SetFloat ("AnimNumber", 6);}
			if (hRaw == 1 && vRaw == -1) {anim.SetFloat ("AnimNumber", 3);}
		}
			

	}
}
