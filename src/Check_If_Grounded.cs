/*
 * Probes around a capsule collider every physics step and publishes the results in static flags.
 * GroundCheck tests a sphere below the capsule. WallCheck tests four vertical capsules shifted
 * east, west, north and south. Both use myLayerMask and ignore triggers. Awake caches the
 * collider, the derived radii and the Mover whose stuckTimer can force grounded. OnDrawGizmos
 * draws the same shapes.
 */
using UnityEngine;

public class Check_If_Grounded : MonoBehaviour {

	/// <summary>
	/// Static, so other scripts read these without a reference. With several instances, whichever
	/// runs last in a step sets the values.
	/// </summary>
	public static bool westSideHit;
	public static bool eastSideHit;
	public static bool northSideHit;
	public static bool southSideHit;
	public static bool wallHit;
	public static bool isGrounded;
	private float wallRadius;
	private float radius;
	private Vector3 pos;
	private Vector3 capsuleStart;
	private Vector3 capsuleEnd;
	private CapsuleCollider capsule;
    public LayerMask myLayerMask;
	Mover myMover;

	/// <summary>
	/// The centre of the ground sphere sits this far below the transform position.
	/// </summary>
	private float bottom = .8f;
	private float wallCheckerHeight = .5f;
	private float wallCheckerBottom = .5f;
    /// <summary>
    /// Each wall capsule is shifted this far along one axis and spans from 0.5 above to 0.5 below
    /// the transform.
    /// </summary>
    private float WallCheckOffset = .2f;

	void WallCheck ()
	{
		//East
		capsuleStart = new Vector3 (capsule.transform.position.x + WallCheckOffset, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z);
		capsuleEnd = new Vector3 (capsule.transform.position.x + WallCheckOffset, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z);
		eastSideHit = Physics.CheckCapsule (capsuleStart, capsuleEnd, wallRadius, myLayerMask, QueryTriggerInteraction.Ignore);

		//West
		capsuleStart = new Vector3 (capsule.transform.position.x - WallCheckOffset, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z); //West
		capsuleEnd = new Vector3 (capsule.transform.position.x - WallCheckOffset, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z);
		westSideHit = Physics.CheckCapsule (capsuleStart, capsuleEnd, wallRadius, myLayerMask, QueryTriggerInteraction.Ignore);

		//North
		capsuleStart = new Vector3 (capsule.transform.position.x, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z + WallCheckOffset);
		capsuleEnd = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z + WallCheckOffset);
		northSideHit = Physics.CheckCapsule (capsuleStart, capsuleEnd, wallRadius, myLayerMask, QueryTriggerInteraction.Ignore);

		//South
		capsuleStart = new Vector3 (capsule.transform.position.x, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z - WallCheckOffset);
		capsuleEnd = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z - WallCheckOffset);
		southSideHit = Physics.CheckCapsule (capsuleStart, capsuleEnd, wallRadius, myLayerMask, QueryTriggerInteraction.Ignore);

		// Any single side hitting sets wallHit. It clears only when all four sides are clear.
		if (eastSideHit || westSideHit || northSideHit || southSideHit) 
		{
			wallHit = true;
		} 
		else 
		{
			wallHit = false;
		}
	}

    void GroundCheck ()
	{
		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
        // Positions come from transform.position, not from the collider's centre offset.
        isGrounded = Physics.CheckSphere(pos, radius, myLayerMask, QueryTriggerInteraction.Ignore);

		// Once Mover's stuckTimer passes 50, the object counts as grounded even with nothing under
		// the sphere.
		if (myMover.stuckTimer > 50f)
		{
			isGrounded = true;
		}
    }

	void OnDrawGizmos()
	{
		// Recomputed here so the ground sphere draws in the editor before Awake has run.
		capsule = this.GetComponent<CapsuleCollider>();
		radius = GetComponent<CapsuleCollider>().radius * .7f;
		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (pos, radius);

		Gizmos.color = Color.yellow; //East
		capsuleStart = new Vector3 (capsule.transform.position.x + WallCheckOffset, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z);
		capsuleEnd = new Vector3 (capsule.transform.position.x + WallCheckOffset, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z);
		Gizmos.DrawSphere (capsuleStart, wallRadius);
		Gizmos.DrawSphere (capsuleEnd, wallRadius);
		Gizmos.color = Color.blue; //West
		capsuleStart = new Vector3 (capsule.transform.position.x - WallCheckOffset, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z);
		capsuleEnd = new Vector3 (capsule.transform.position.x - WallCheckOffset, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z);
		Gizmos.DrawSphere (capsuleStart, wallRadius);
		Gizmos.DrawSphere (capsuleEnd, wallRadius);
		Gizmos.color = Color.white; //North
		capsuleStart = new Vector3 (capsule.transform.position.x, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z + WallCheckOffset);
		capsuleEnd = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z + WallCheckOffset);
		Gizmos.DrawSphere (capsuleStart, wallRadius);
		Gizmos.DrawSphere (capsuleEnd, wallRadius);
		Gizmos.color = Color.red; //South
		capsuleStart = new Vector3 (capsule.transform.position.x, capsule.transform.position.y + wallCheckerHeight, capsule.transform.position.z - WallCheckOffset);
		capsuleEnd = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - wallCheckerBottom, capsule.transform.position.z - WallCheckOffset);
		Gizmos.DrawSphere (capsuleStart, wallRadius);
		Gizmos.DrawSphere (capsuleEnd, wallRadius);
	}



	void Awake ()
	{
		myMover = GetComponent<Mover>();
		capsule = this.GetComponent<CapsuleCollider>();
		// The radii scale with the collider. For a collider radius of 0.5, wallRadius is 0.6 and
		// the ground sphere radius is 0.35.
		wallRadius = GetComponent<CapsuleCollider>().radius * 1.2f;
		radius = GetComponent<CapsuleCollider>().radius * .7f;
		pos = new Vector3 (capsule.transform.position.x, capsule.transform.position.y - bottom, capsule.transform.position.z);
	}

    void FixedUpdate ()
	{
		GroundCheck ();
		WallCheck ();
	}
}
