/*
 * Runs a 2D platformer character from input that LanvaNex reads, with the Rigidbody2D moving it,
 * the Animator's "ModeNumber" choosing its animation, and a child sprite flashing while a shot
 * charges. Update reads input each frame. It sets facing, jumps, double jumps, dodges, air dashes
 * and shots, and it takes the hurt signal from ChibiCaldavel_Health. FixedUpdate applies the
 * horizontal impulses, the wall checks, the speed clamp and the slowdown, and it counts the dodge
 * cooldown, the hurt time and the charge gauge. The two methods share flags such as isDodging,
 * isAirDashing, isHurt and xRaw, and both read the static ground and wall flags of
 * Check_If_Grounded_ChibiCaldavel. States end through Invoke timers, and ORK difficulty variables
 * change how hurting and air dashing behave.
 */
using UnityEngine;
using ORKFramework;
public class Mover_ChibiCaldavel : MonoBehaviour{
	/// <summary>
	/// Set to true while a dodge or an air dash runs and cleared once both have ended; this class
	/// only writes it.
	/// </summary>
	public bool ignoringEnemiesBool;
	[HideInInspector]
	public static bool facingRight = true;
	/// <summary>
	/// Serves both as the horizontal velocity clamp and as the size of the per-step impulse; dodges
	/// and dashes replace it, and initialMaxSpeed restores it.
	/// </summary>
	public float maxSpeed=2;
	/// <summary>
	/// Seconds that must pass between ground jumps, enforced through nextJump.
	/// </summary>
	float jumpRate=0.5f;
	/// <summary>
	/// Delay before resetDoubleJumpBool runs, which clears the flag only if the character is
	/// grounded by then.
	/// </summary>
	float doubleJumpRate=0.75f;
	/// <summary>
	/// Horizontal axis as -1, 0 or 1; Update writes it and FixedUpdate reads it.
	/// </summary>
	int xRaw;
	float initialMaxSpeed;

	public float jumpSpeed = 5f;
	float nextJump;
	public float swordScale;

	public float swordForce=2f;
	public float swordLifeTime=.5f;
	float swordSpawnOffset=0.5f;
	float swordSpawnHeight=0.35f;
	private bool isJumping;
	private bool isFiring;
	public bool isStandingOnPropeller;
	public GameObject swordPrefab;

	bool isDodging;
	bool isAirDashing;
	public GameObject bigShotPrefab;
	public float bigShotForce;
	public float bigShotLifeTime;

	bool dodgePressed;
	float dodgeTimer;
	float dodgeMaxSpeed=4f;
	float airDashMaxSpeed=6f;
	bool airDashAllowed;
	int dodgeFacingInt;
	/// <summary>
	/// Ground dodge cooldown, counted in FixedUpdate steps; dodgeTimer starts at 0, so the first
	/// ground dodge needs 50 fixed steps.
	/// </summary>
	float nextDodge=50;
	bool chargingColorBool;
	bool isDoubleJumping;
	/// <summary>
	/// Hurt length in fixed steps: recovery comes after 15 steps if grounded, or after 60 steps
	/// (four times this) if not.
	/// </summary>
	int hurtDuration=15;
	public float recoilForce;
	Animator anim;
	public bool isLaunchedByTrampoline;
	public bool isLaunchedByButton;
	Rigidbody2D rb;
	bool jumpAnimationBool;
	Transform myTransform;

	/// <summary>
	/// Subtracted from the horizontal speed each fixed step while there is no input, until the
	/// speed reaches zero.
	/// </summary>
	public float velocityReductionWhenNoInput=0.2f;
	Vector2 lastPosition;
	bool inputGate;
	float savedVelocityY;
	SpriteRenderer spRend;
	Color initialColor;
	/// <summary>
	/// Counts the fixed steps that Slap or Accept is held: above 10 it charges, above 60 it is full
	/// and release fires the big shot.
	/// </summary>
	float chargedShotGauge;
	public ParticleSystem chargedShotSystem;
	public Color fullyChargedColor;
	bool isHurt;
	bool isRecovering;
	int hurtTimer;
	After_Image afterImage;
	/// <summary>
	/// Caches components and the sprite's starting color, which the flash and dodge code restore
	/// later; it also sets the ORK "MenuBlocked" variable.
	/// </summary>
	void Start () {
		ORK.Game.Variables.Set("MenuBlocked" , true);
		afterImage=this.GetComponentInChildren<After_Image>();
		chargedShotSystem.GetComponent<Renderer>().sortingLayerName="Layer_2";

		initialMaxSpeed=maxSpeed;
		myTransform=this.transform;
		anim=this.GetComponent<Animator>();
		rb=this.GetComponent<Rigidbody2D>();
		spRend=this.GetComponentInChildren<SpriteRenderer>();
		initialColor=spRend.color;
	}
	/// <summary>
	/// chargingColorBool blocks a new flash until ResetChargingColorBool clears it, so the flashes
	/// come at a fixed rhythm rather than every frame.
	/// </summary>
	void ChargingColor(){
		spRend.color=Color.white;
		chargingColorBool=true;

	}
	void FullyChargedColor(){
		spRend.color=fullyChargedColor;
		chargingColorBool=true;

	}
	void ResetColor(){
		spRend.color=initialColor;
	}
	void ResetChargingColorBool(){
		chargingColorBool=false;
	}

	/// <summary>
	/// Leaves the hurt state and clears the health flag too; mode 8 stays on until horizontal, jump
	/// or fire input sets isRecovering to false.
	/// </summary>
	void recoverFromHurtState(){
		isHurt=false;
		ChibiCaldavel_Health.chibiHurtBool=false;
		isRecovering=true;
		hurtTimer=0;

		anim.SetFloat("ModeNumber",8f);
		anim.Play("New State",-1,0f);

	}
	void Update () {
		//Charging/Charged
		if(chargedShotGauge>10f && (chargingColorBool==false) && chargedShotGauge<=60f){
			ChargingColor();
			Invoke("ResetColor",0.1f);
			Invoke("ResetChargingColorBool",0.25f);
		}else if(chargedShotGauge>60f && chargingColorBool==false){
			FullyChargedColor();
			Invoke("ResetColor",0.08f);
			Invoke("ResetChargingColorBool",0.16f);

		}

		// The particles play only above 60 and stop only below 60, so at exactly 60 they keep
		// whichever state they had.
		if(chargedShotGauge>60f && chargedShotSystem.isStopped){
			chargedShotSystem.Play();
		}
		if(chargedShotGauge<60f && chargedShotSystem.isPlaying){
			chargedShotSystem.Stop();
		}



		//Base Checker
		inputGate=false;
		//Launching
		if(isLaunchedByTrampoline){
			// The launch flags are one-shot: they are set on this component from outside and
			// cleared here. Example: with maxSpeed 2 a trampoline caps vertical speed at ±10, and
			// a button caps it at ±4.
			rb.AddForce(new Vector2(0,jumpSpeed),ForceMode2D.Impulse);
			rb.velocity=new Vector2(rb.velocity.x,Mathf.Clamp(rb.velocity.y,-maxSpeed*5,maxSpeed*5));
			isLaunchedByTrampoline=false;
		}
		if(isLaunchedByButton){
			rb.AddForce(new Vector2(0,jumpSpeed),ForceMode2D.Impulse);
			rb.velocity=new Vector2(rb.velocity.x,Mathf.Clamp(rb.velocity.y,-maxSpeed*2,maxSpeed*2));
			isLaunchedByButton=false;
		}

		// Read even while hurt; FixedUpdate skips horizontal movement while isHurt is set.
		xRaw=LanvaNex.GetAxisInt("HorizontalAxis");
		if(isHurt==false){
			if(xRaw==1){
				isRecovering=false;
				inputGate=true;
				// Facing is locked during an air dash, so the sprite and dodgeFacingInt cannot
				// flip in the middle of the dash.
				if(isAirDashing==false){
					facingRight=true;
					anim.SetFloat("AnimNumber",1f);
					anim.SetFloat("ModeNumber",1f);
				}
			}

			if((xRaw==-1) && inputGate==false){
				isRecovering=false;
				if(isAirDashing==false){
					facingRight=false;
					anim.SetFloat("AnimNumber",2f);
					anim.SetFloat("ModeNumber",1f);
				}
			}
			//isIdling, etc
			if(xRaw==0 && isRecovering==false){
				anim.SetFloat("ModeNumber",0f);
			}

			//Jumping Determine


			if(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel==false){
				isJumping=true;
			}else{
				isJumping=false;
				isDoubleJumping=false;
				CancelInvoke("resetDoubleJumpBool");
				airDashAllowed=true;
			}

			// Vertical velocity is zeroed before the impulse, so a double jump reaches the same
			// height whether the character was rising or falling.
			if(LanvaNex.GetButtonDown("Jump")&& isJumping &!isDoubleJumping&!Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel){
				isRecovering=false;
				LD40_AudioManagerScript.jump_SEBool=true;
				isDoubleJumping=true;
				rb.velocity=new Vector2(Mathf.Clamp(rb.velocity.x,-maxSpeed,maxSpeed),0);
				// And then smoothing it out and applying it to the character
				rb.AddForce(new Vector2(0,jumpSpeed/1.5f),ForceMode2D.Impulse);
				anim.Play("New State",-1,0f);
				// Landing usually clears isDoubleJumping first (and cancels this call); the invoke
				// only clears it if the character is grounded at that moment.
				Invoke("resetDoubleJumpBool",doubleJumpRate);

			}
			// nextJump limits ground jumps to one per jumpRate seconds, even if the button is
			// pressed again on the same ledge.
			if(LanvaNex.GetButtonDown("Jump") && Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel &&Time.time>nextJump){
				isRecovering=false;
				LD40_AudioManagerScript.jump_SEBool=true;

				// Apply a force that attempts to reach our target velocity
				rb.AddForce(new Vector2(0,jumpSpeed/1.5f),ForceMode2D.Impulse);
				anim.Play("New State",-1,0f);
				nextJump=Time.time+jumpRate;
			}
			if(isJumping ==true ){
				anim.SetFloat("ModeNumber",2f);
				// Restarts the animator state only once on takeoff instead of every airborne
				// frame.
				if(jumpAnimationBool==false){
					jumpAnimationBool=true;
					anim.Play("New State",-1,0f);
				}
			}else{
				jumpAnimationBool=false;
			}
			if(isDoubleJumping==true ){
				anim.SetFloat("ModeNumber",4f);
			}
			//Firing Mode
			if(isFiring==true){
				anim.SetFloat("ModeNumber",3f);
			}
			if(isRecovering==true){
				anim.SetFloat("ModeNumber",8f);
			}
			//Firing Input
			if(LanvaNex.GetButtonDown("Slap")||LanvaNex.GetButtonDown("Accept")){
				isRecovering=false;

				FireNormalShot();

			}
			//Dodging
			if(LanvaNex.GetButton("Dodge") && Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel && isDodging==false&&dodgeTimer>=nextDodge&&dodgePressed==false){
				dodgeTimer=0;
				dodgePressed=true;
				if(facingRight==true){
					dodgeFacingInt=1;

				}else{
					dodgeFacingInt=-1;

				}
				isDodging=true;
				afterImage.enabled=true;
				Invoke("SetIsDodgingToFalse",0.5f);
			}
			//Air Dashing
			if(LanvaNex.GetButton("Dodge") && Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel==false && isDodging==false&&isAirDashing==false&&airDashAllowed==true&&dodgePressed==false){
				if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy")==false){
					airDashAllowed=false;
				}
				dodgePressed=true;
				if(facingRight==true){
					dodgeFacingInt=1;

				}else{
					dodgeFacingInt=-1;

				}
				isAirDashing=true;
				afterImage.enabled=true;
				//only on veryEasy mode, air dash infinite
				if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy")==false){
					Invoke("SetIsAirDashingToFalse",0.35f);
				}
				rb.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

			}
			//dodge anim
			if(isDodging==true){
				if(ignoringEnemiesBool==false){
					ignoringEnemiesBool=true;

				}
				anim.SetFloat("ModeNumber",9f);
			}
			if(isAirDashing==true){
				if(ignoringEnemiesBool==false){
					ignoringEnemiesBool=true;
				}
				anim.SetFloat("ModeNumber",10f);
			}
			// Only replaces the mode when the body is almost still (speed below 0.01).
			if(isStandingOnPropeller==true && Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel==true){
				//if you're not moving but you are standing on a propeller, you don't have any controls. idle anim
				if(this.GetComponent<Rigidbody2D>().velocity.magnitude<0.01f){
					anim.SetFloat("ModeNumber",11f);
				}
			}
			if(isDodging==false && isAirDashing==false && ignoringEnemiesBool==true){
				ignoringEnemiesBool=false;

			}
			if(LanvaNex.GetButtonUp("Dodge")){
				dodgePressed=false;
			}
			if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy") && LanvaNex.GetButtonUp("Dodge")){
				SetIsAirDashingToFalse();
			}
		}
		//firing sword input
		if(LanvaNex.GetButtonUp("Slap")||LanvaNex.GetButtonUp("Accept")||((isHurt==true) && chargedShotGauge>10)){
			if(chargedShotGauge>60){
				FireBigShot();
			}else if(chargedShotGauge>10){
			FireNormalShot();
			}
			chargedShotGauge=0;

		}
		// Takes the health component's signal: VeryEasy ignores it, Easy enters the hurt state
		// without knockback, and other settings stop the body and push it away from its facing
		// with an upward impulse of 8.
		if(ChibiCaldavel_Health.chibiHurtBool==true){

			if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy")){
				ChibiCaldavel_Health.chibiHurtBool=false;

			}else if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_Easy")){
				isHurt=true;
				ChibiCaldavel_Health.chibiHurtBool=false;

				anim.SetFloat("ModeNumber",7f);
				anim.Play("New State",-1,0f);
			}else{
				//recoil force
				rb.velocity = Vector2.zero;
				if(facingRight==true){
					rb.AddForce(new Vector2(-recoilForce,8),ForceMode2D.Impulse);
				}else{
					rb.AddForce(new Vector2(recoilForce,8),ForceMode2D.Impulse);
				}
				isHurt=true;
				ChibiCaldavel_Health.chibiHurtBool=false;
				anim.SetFloat("ModeNumber",7f);
				anim.Play("New State",-1,0f);
			}
		}
	}
	/// <summary>
	/// Spawns the sword in front of the character at swordSpawnOffset and swordSpawnHeight in local
	/// space, pushes it in the facing direction, and destroys it after swordLifeTime. A negative x
	/// scale mirrors it on the left side.
	/// </summary>
	void FireNormalShot(){
		LD40_AudioManagerScript.sword_SEBool=true;
		// isFiring shows mode 3 for 0.25s.
		isFiring=true;
		Invoke("resetFiringBool",0.25f);
		anim.Play("New State",-1,0f);

		if(facingRight==true){
			GameObject rightSword = Instantiate(swordPrefab,myTransform.TransformPoint(swordSpawnOffset,swordSpawnHeight,0),myTransform.rotation);

			rightSword.GetComponent<Rigidbody2D>().AddForce (new Vector2 (swordForce, 0),ForceMode2D.Impulse);

			rightSword.transform.localScale = new Vector3(swordScale,swordScale,swordScale);

			// Destroy the instance after lifeSpan
			Destroy(rightSword, swordLifeTime);

		}else{
			GameObject leftSword = Instantiate(swordPrefab,myTransform.TransformPoint(-swordSpawnOffset,swordSpawnHeight,0),myTransform.rotation);


			leftSword.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-swordForce, 0),ForceMode2D.Impulse);
			leftSword.transform.localScale = new Vector3(-swordScale,swordScale,swordScale);

			// Destroy the instance after lifeSpan
			Destroy(leftSword, swordLifeTime);


		}
	}
	/// <summary>
	/// Same as FireNormalShot but uses the big-shot prefab, force and lifetime; its size still
	/// comes from swordScale.
	/// </summary>
	void FireBigShot(){
		LD40_AudioManagerScript.sword_SEBool=true;
		isFiring=true;
		Invoke("resetFiringBool",0.25f);
		anim.Play("New State",-1,0f);

		if(facingRight==true){
			GameObject rightBigShot = Instantiate(bigShotPrefab,myTransform.TransformPoint(swordSpawnOffset,swordSpawnHeight,0),myTransform.rotation);

			rightBigShot.GetComponent<Rigidbody2D>().AddForce (new Vector2 (bigShotForce, 0),ForceMode2D.Impulse);

			rightBigShot.transform.localScale = new Vector3(swordScale,swordScale,swordScale);

			// Destroy the instance after lifeSpan
			Destroy(rightBigShot, bigShotLifeTime);

		}else{
			GameObject leftBigShot = Instantiate(bigShotPrefab,myTransform.TransformPoint(-swordSpawnOffset,swordSpawnHeight,0),myTransform.rotation);


			leftBigShot.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-bigShotForce, 0),ForceMode2D.Impulse);
			leftBigShot.transform.localScale = new Vector3(-swordScale,swordScale,swordScale);

			// Destroy the instance after lifeSpan
			Destroy(leftBigShot, bigShotLifeTime);


		}
	}
	void FixedUpdate(){
		//Dodgetimer adjuster
		if(dodgeTimer<nextDodge){
			dodgeTimer++;
		}
		if(isHurt==true){
			// On Easy the first step raises hurtTimer to 1000, past both 15 and 60, so recovery
			// comes on that first step whether grounded or not.
			if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_Easy")){//do it 1000 times faster
				hurtTimer+=1000;//because it's enough to have it end on the ground, as long as there's a system in place to redo the hurt animation loop for maximum hurt duration
			}else{
				hurtTimer++;
			}
			// Example on other settings: if grounded, recovery comes at step 16; if still
			// airborne, at step 61.
			if(hurtTimer>hurtDuration && Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel==true){
				recoverFromHurtState();
			}else if(hurtTimer>hurtDuration*4){
				recoverFromHurtState();
			}
		}

		if(isHurt==false){
			//Wall check
			if(!(isDodging||isAirDashing)){

				// The empty branches skip the walking impulse when pushing into a wall, or when
				// rising against a wall in the air; otherwise the else branch applies it.
				if((Check_If_Grounded_ChibiCaldavel.high_westSideHit2D_Chibi && xRaw==-1)){//if high westSideHit && westside, or highEastside && eastSide, do nothing

				}else if(Check_If_Grounded_ChibiCaldavel.high_eastSideHit2D_Chibi && xRaw==1){
				}else if(((Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi||Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi)&& !Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel)&&rb.velocity.y>0.01){
				}else if(Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi&& xRaw==1&&!Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel){
				}else if(Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi&& xRaw==-1 &&!Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel){
				}else{
					// Both branches push the same way; only the grounded branch adds the ledge
					// nudge.
					if(isJumping||isDoubleJumping){

						// Apply a force that attempts to reach our target velocity
						rb.AddForce(new Vector2(xRaw*maxSpeed,0),ForceMode2D.Impulse);
					}else{
						//slide ledge protection
						rb.AddForce(new Vector2(xRaw*maxSpeed,0),ForceMode2D.Impulse);
						if(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel&&xRaw!=0){
							// If input is held but x has not changed since the last step, a small
							// upward impulse lifts the character over a lip. lastPosition is saved
							// at the end of this method.
							if(Mathf.Approximately(this.transform.position.x-lastPosition.x,0f)){
								rb.AddForce(new Vector2(0,1),ForceMode2D.Impulse);
							}
						}
					}
				}
			}else{
				//dash
				if(isAirDashing){
					// A dash stops when it meets a wall in the facing direction; otherwise it
					// raises maxSpeed so that the clamp below allows dash speed.
					if(Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi && facingRight==false){
						SetIsAirDashingToFalse();
					}else if(Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi && facingRight==true){
						SetIsAirDashingToFalse();

					}else{
						maxSpeed=airDashMaxSpeed;

						rb.AddForce(new Vector2(dodgeFacingInt*maxSpeed,0),ForceMode2D.Impulse);
					}



				}else if(isDodging){
					maxSpeed=dodgeMaxSpeed;

					rb.AddForce(new Vector2(dodgeFacingInt*maxSpeed,0),ForceMode2D.Impulse);
				
				}

			}
			//max speed limit to x
			savedVelocityY=rb.velocity.y;
			// The clamp comes after every impulse, so it limits the combined result, with dash
			// speed while maxSpeed is raised.
			rb.velocity=new Vector2(Mathf.Clamp(rb.velocity.x,-maxSpeed,maxSpeed),savedVelocityY);
			// Example: with no input vx goes 1.1 → 0.9 → … → 0.1 → 0; it is set to zero once it
			// crosses zero, so it never turns around.
			if(isDodging==false&&isAirDashing==false && xRaw==0&&!Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi&& !Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi){
				if(rb.velocity.x>0){
					rb.velocity=new Vector2(rb.velocity.x-velocityReductionWhenNoInput,rb.velocity.y);
					if(rb.velocity.x<0){
						rb.velocity=new Vector2(0,rb.velocity.y);
					}
				}
				if(rb.velocity.x<0){
					rb.velocity=new Vector2(rb.velocity.x+velocityReductionWhenNoInput,rb.velocity.y);
					if(rb.velocity.x>0){
						rb.velocity=new Vector2(0,rb.velocity.y);
					}
				}

			}


		}

		//Charge gauge increment while slapping
		if(LanvaNex.GetButton("Slap")||LanvaNex.GetButton("Accept")){
			if(isHurt==false){
				chargedShotGauge++;
			}
		}

		// Saved after all movement so that the next step's ledge check compares against this
		// step's end position.
		lastPosition = transform.position;



	}
	void resetDoubleJumpBool(){
		if(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel) isDoubleJumping=false;
	}
	void resetFiringBool(){
		isFiring=false;
	}

	void resetJumpingBool(){
		isJumping=false;

	}
	/// <summary>
	/// Restores the speed, the color and the after-image that the dodge changed.
	/// </summary>
	void SetIsDodgingToFalse(){
		maxSpeed=initialMaxSpeed;
		spRend.color=initialColor;
		afterImage.enabled=false;

		isDodging=false;
	}
	void SetIsAirDashingToFalse(){
		maxSpeed=initialMaxSpeed;
		spRend.color=initialColor;
		afterImage.enabled=false;
		isAirDashing=false;
		// Frees Y again and keeps only rotation frozen, undoing the constraint the air dash set.
		rb.constraints = RigidbodyConstraints2D.FreezeRotation;
	}
}
