/*
 * Runs 2D overlap probes around a CapsuleCollider2D and publishes ground, wall and ceiling contact
 * in static flags. Update rebuilds the probe positions and sizes from the collider bounds, then
 * calls GroundCheck and WallCheck. FixedUpdate turns the raw ground result into
 * isGrounded_ChibiCaldavel with a short grace period. OnEnable seeds the sizes, including those of
 * the high wall boxes. OnDrawGizmos draws the probes.
 */
using UnityEngine;

public class Check_If_Grounded_ChibiCaldavel  : MonoBehaviour 
{
	public static bool westSideHit2D_Chibi;
	public static bool eastSideHit2D_Chibi;
	public static bool topSideHit2D_Chibi;
    public static bool high_westSideHit2D_Chibi;
    public static bool high_eastSideHit2D_Chibi;

    private Vector2 topPos;
    private Vector2 topSize;
    /// <summary>
    /// Counts physics steps since the ground probe last hit. It resets to 0 on contact.
    /// </summary>
    private int offGroundTimer;
	private Vector2 wallSize;
    private Vector2 highWallSize;
	private float radius;
	private Vector2 pos;
    private Vector2 wallPos;
    private CapsuleCollider2D capsule;
    public LayerMask myLayerMask;
    /// <summary>
    /// Raw result of the latest ground probe, written in Update and read in FixedUpdate.
    /// </summary>
    private bool isGrounded_ChibiCaldavel_Actual;
    public static bool isGrounded_ChibiCaldavel;

    private float topSideCheckY = .75f; //positive goes up, negative goes down on Y axis
    private float wallPosOffset = .1f;
	private float high_wallPosOffset = .1f;
    private int offGroundTimeLimit = 5;
    private float wallHeight = 1.8f;
    private float wallYOffset = .345f;
	private float high_wallYOffset = .1f;
    private float topSizeModifier = 2f;
    private float topHeight = .2f;
    private float wallSizeMultiplier = 1;
    private float bottom = .1f;

    void WallCheck()
    {
        // Triggers are excluded for these casts, then queriesHitTriggers is set to true regardless
        // of its earlier value.
        Physics2D.queriesHitTriggers = false;
        // A zero direction and zero distance make each BoxCast an overlap test at its start box.
        // The hit converts to true when any collider on myLayerMask is inside.
        eastSideHit2D_Chibi = Physics2D.BoxCast(new Vector2(wallPos.x + wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0), 0, myLayerMask); //East
        westSideHit2D_Chibi = Physics2D.BoxCast(new Vector2(wallPos.x - wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0), 0, myLayerMask); //West
        topSideHit2D_Chibi = Physics2D.BoxCast(new Vector2(topPos.x, topPos.y), topSize, 0, new Vector2(0, 0), 0, myLayerMask); //Top

		// The high boxes sit high_wallYOffset above the wall boxes and are 1.25 times as wide and
		// half as tall. Their size is set in OnEnable and OnDrawGizmos, not in Update.
		high_eastSideHit2D_Chibi = Physics2D.BoxCast(new Vector2(wallPos.x + high_wallPosOffset, wallPos.y + high_wallYOffset), highWallSize, 0, new Vector2(0, 0), 0, myLayerMask); //East
		high_westSideHit2D_Chibi = Physics2D.BoxCast(new Vector2(wallPos.x - high_wallPosOffset, wallPos.y + high_wallYOffset), highWallSize, 0, new Vector2(0, 0), 0, myLayerMask); //West
        Physics2D.queriesHitTriggers = true;
    }

	void GroundCheck ()
	{
		//Actually Ground Check
		pos = new Vector2 (capsule.transform.position.x, capsule.transform.position.y + bottom);
		isGrounded_ChibiCaldavel_Actual = Physics2D.CircleCast (pos, radius, new Vector2 (0, 0), 0, myLayerMask);

		//West and east side check for grounded state
		if (eastSideHit2D_Chibi && westSideHit2D_Chibi) 
		{
			isGrounded_ChibiCaldavel = true;
		}
	}

    void FixedUpdate () //For making sure she doesnt get "ungrounded" too quickly while falling off platforms. A mini coyote 
    {
        if (isGrounded_ChibiCaldavel_Actual == false)
        {
            offGroundTimer++;
            // With a limit of 5, the flag stays true through four off-ground steps and turns false
            // on the fifth.
            if (offGroundTimer >= offGroundTimeLimit)
            {
                isGrounded_ChibiCaldavel = false;
            }
        }
        else
        {
            isGrounded_ChibiCaldavel = true;
            offGroundTimer = 0;
        }
    }

    void OnDrawGizmos ()
    {
        //ground check, aka ball
        capsule = GetComponent<CapsuleCollider2D>();
        // extents.x is half the collider's width, so the circle radius is 0.35 times the width.
        radius = GetComponent<CapsuleCollider2D>().bounds.extents.x * .7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(pos, radius);

        //side check, aka 2 rectangles
        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
		highWallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier * 1.25f, capsule.bounds.extents.y * wallHeight * .5f);
        Gizmos.DrawWireCube(new Vector3(wallPos.x + wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0));
        Gizmos.DrawWireCube(new Vector3(wallPos.x - wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0));
        // topPos and topSize are set only in Update, so this box uses whatever values those fields
        // last held.
        Gizmos.DrawWireCube(new Vector3(topPos.x, topPos.y), new Vector3(topSize.x, topSize.y, 0));
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(new Vector3(wallPos.x + high_wallPosOffset, wallPos.y + high_wallYOffset), new Vector3(highWallSize.x, highWallSize.y, 0));
		Gizmos.DrawWireCube(new Vector3(wallPos.x - high_wallPosOffset, wallPos.y + high_wallYOffset), new Vector3(highWallSize.x, highWallSize.y, 0));
    }

    void Update ()
    {
        //ground check, aka ball
        capsule = GetComponent<CapsuleCollider2D>();
        radius = GetComponent<CapsuleCollider2D>().bounds.extents.x * .7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);

        //side check, aka 2 rectangles
        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        // For bounds extents of (0.3, 0.6), the wall boxes are 0.3 × 1.08 and the top box is 0.6 ×
        // 0.12, centred 0.75 above the transform.
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
        topPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + topSideCheckY);
        topSize = new Vector2(capsule.bounds.extents.x * topSizeModifier, capsule.bounds.extents.y * topHeight);

        GroundCheck();
        WallCheck();
    }

    void OnEnable()
    {
        capsule = GetComponent<CapsuleCollider2D>();
        radius = GetComponent<CapsuleCollider2D>().bounds.extents.x * .7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);
        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
		highWallSize = new Vector2 (capsule.bounds.extents.x * wallSizeMultiplier * 1.25f, capsule.bounds.extents.y * wallHeight * .5f);
    }
}
