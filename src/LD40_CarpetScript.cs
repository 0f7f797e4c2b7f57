/*
 * Moves a flying carpet with whatever rides on it. Update reads vertical input and refreshes three
 * overlap boxes (east wall, west wall and below) from the collider's bounds. FixedUpdate then
 * moves the carpet sideways in the rider's facing direction, and up or down on input, unless a box
 * blocks. The first ride starts a countdown; when it ends, the carpet blinks for 2 s and is
 * replaced by a fresh one at its start position.
 */
using UnityEngine;

public class LD40_CarpetScript : MonoBehaviour
{

	private bool westSideHit2D_Carpet;
	private bool eastSideHit2D_Carpet;
	private bool bottomHit2D_Carpet;

	private Vector2 bottomPos;
	private Vector2 bottomSize;

	private float bottomCheckY = -0.2f;

	private float wallPosOffset = 0.8f;
	private Vector2 wallSize;
	private float radius;
	private Vector2 pos;
	private Vector2 wallPos;
	private float wallHeight = 3f;
	private float bottomSizeModifier = 2f;
	private float bottomHeight = 2f;

	private float wallYOffset;
	private float wallSizeMultiplier = 0.2f;
	private float bottom = 0.1f;

	private BoxCollider2D myBoxCollider;
	public LayerMask myLayerMask;

	/// <summary>
	/// This counts down once per physics step after the first ride, so the ending begins on the
	/// 501st step.
	/// </summary>
	private int carpetTimer = 500;
	private float blinkTimer;
	private float blinkRate = 1f;
	private bool carpetEndingBegunBool;
	private Vector3 carpetPosition;
	private float carpetXVelocity = 0.04f;
	private float initialCarpetXVelocity;
	private float carpetYVelocity = 0.03f;
	private float xSpeedModifier;
	private bool savedDirection;
	private Vector3 initialPosition;
	private bool timerStarted;
	public GameObject carpetPrefab;
	private SpriteRenderer sPRend;
	private int yRaw;

	void Start ()
	{
		initialCarpetXVelocity = carpetXVelocity;
		initialPosition = transform.position;
		carpetPosition = gameObject.transform.position;
		sPRend = GetComponent<SpriteRenderer>();
	}

	void WallCheck ()
	{
		// Trigger colliders are left out of the three checks; the global setting is set back to
		// true afterwards.
		Physics2D.queriesHitTriggers = false;
		// Zero-distance box casts act as overlap tests, and each result is stored as a bool for
		// FixedUpdate.
		eastSideHit2D_Carpet = Physics2D.BoxCast(new Vector2(wallPos.x + wallPosOffset, wallPos.y), wallSize, 0f, new Vector2(0f,0f), 0f, myLayerMask);
		westSideHit2D_Carpet = Physics2D.BoxCast(new Vector2(wallPos.x - wallPosOffset, wallPos.y), wallSize, 0f, new Vector2(0f,0f), 0f, myLayerMask);
		bottomHit2D_Carpet = Physics2D.BoxCast(new Vector2(bottomPos.x, bottomPos.y), bottomSize, 0f, new Vector2(0f, 0f), 0f, myLayerMask);
		Physics2D.queriesHitTriggers = true;
	}
	
	void OnDrawGizmos()
	{
		myBoxCollider = GetComponent<BoxCollider2D>();
		pos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + bottom);
		Gizmos.color = Color.red;
		wallPos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + wallYOffset);
		wallSize = new Vector2(myBoxCollider.bounds.extents.x * wallSizeMultiplier, myBoxCollider.bounds.extents.y * wallHeight);

		bottomPos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + bottomCheckY);
		bottomSize = new Vector2(myBoxCollider.bounds.extents.x * bottomSizeModifier, myBoxCollider.bounds.extents.y * bottomHeight);

		Gizmos.DrawWireCube(new Vector3(wallPos.x + wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0f));
		Gizmos.DrawWireCube(new Vector3(wallPos.x - wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0f));
		Gizmos.DrawWireCube(new Vector3(bottomPos.x, bottomPos.y), new Vector3(bottomSize.x, bottomSize.y, 0f));
	}

	void OnEnable ()
	{
		// Only the wall boxes are prepared here; the bottom box is first sized in Update.
		myBoxCollider = GetComponent<BoxCollider2D>();
		pos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + bottom);
		wallPos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + wallYOffset);
		wallSize = new Vector2(myBoxCollider.bounds.extents.x * wallSizeMultiplier, myBoxCollider.bounds.extents.y * wallHeight);
	}

	void FixedUpdate ()
	{
		if(timerStarted) carpetTimer--;
		// The flag starts the blinking and removal only once. Afterwards this test fails, so the
		// ride branch still runs during the 2 s of blinking.
		if(carpetTimer < 0 & !carpetEndingBegunBool){
			InvokeRepeating("AnimatorBlinker", 0f, 0.1f);
			Invoke("DestroyCarpet", 2f);
			carpetEndingBegunBool = true;
		}
		else if(Moving_Platform_2D_Script.inside2D && Moving_Platform_2D_Script.onCarpet && transform.childCount != 0){
			// The carpet moves only while Moving_Platform_2D_Script's inside2D and onCarpet are
			// set and the first child is at or above its pivot.
			if(transform.GetChild(0).transform.position.y >= transform.position.y){
				if(!timerStarted) timerStarted = true;
				// The speed is 0.04 units per step, or 0.025 once xSpeedModifier is 0.015 from
				// vertical movement. That modifier is set below, so it applies from the next step.
				if(!Mover_ChibiCaldavel.facingRight) { carpetXVelocity = -initialCarpetXVelocity + xSpeedModifier; savedDirection = true; }
				else { carpetXVelocity = initialCarpetXVelocity - xSpeedModifier; savedDirection = false; }
				if(carpetXVelocity > 0f & !eastSideHit2D_Carpet) carpetPosition = new Vector3(transform.position.x + carpetXVelocity, transform.position.y, 0f);
				else if(carpetXVelocity < 0f & !westSideHit2D_Carpet) carpetPosition = new Vector3(transform.position.x + carpetXVelocity, transform.position.y, 0f);
				// Each step rises or sinks 0.03 units; rising stops when the rider's top check
				// hits, and sinking when the bottom box hits.
				if(yRaw == 1 & !Check_If_Grounded_ChibiCaldavel.topSideHit2D_Chibi) {carpetPosition = new Vector3(carpetPosition.x, carpetPosition.y + carpetYVelocity, 0f); xSpeedModifier = 0.015f;}
				else if(yRaw == -1 & !bottomHit2D_Carpet) {carpetPosition = new Vector3(carpetPosition.x, carpetPosition.y - carpetYVelocity, 0f); xSpeedModifier = 0.015f;}
				if(yRaw != 1 && yRaw != -1) xSpeedModifier = 0f;

				transform.position = carpetPosition;
			}
				
		}
		
	}

	void DestroyCarpet ()
	{
		Debug.Log("carpetIsOver");
		// Children are detached first, so the rider is not destroyed with the carpet.
		gameObject.transform.DetachChildren();
		Instantiate(carpetPrefab, initialPosition, Quaternion.identity);
		Destroy(gameObject);
	}


	void AnimatorBlinker ()
	{
		blinkTimer++;
		// With blinkRate 1, each 0.1 s call toggles the sprite, giving five flashes per second.
		if(blinkTimer >= blinkRate){
			if(sPRend.enabled == true){
				sPRend.enabled = false;
			}
			else{
				sPRend.enabled = true;
			}
			blinkTimer = 0f;
		}
	}


	void Update ()
	{
		yRaw = LanvaNex.GetAxisInt("VerticalAxis");
		// The boxes are rebuilt every frame from the current bounds so they follow the carpet;
		// WallCheck stores the results that FixedUpdate reads.
		myBoxCollider = GetComponent<BoxCollider2D>();
		pos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + bottom);
		wallPos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + wallYOffset);
		wallSize = new Vector2(myBoxCollider.bounds.extents.x * wallSizeMultiplier, myBoxCollider.bounds.extents.y * wallHeight);
		bottomPos = new Vector2(myBoxCollider.transform.position.x, myBoxCollider.transform.position.y + bottomCheckY);
		bottomSize = new Vector2(myBoxCollider.bounds.extents.x * bottomSizeModifier, myBoxCollider.bounds.extents.y * bottomHeight);
		WallCheck();
	}
}
