/*
 * Decides whether the attached CapsuleCollider2D is grounded, and writes the answers to static
 * flags readable from anywhere. Every Update recomputes a foot circle and two side boxes from the
 * collider's bounds. It tests the sides first, then the ground, so the ground rule sees this
 * frame's side results. Grounded is true when the circle overlaps myLayerMask, or when both side
 * boxes do. OnDrawGizmos draws the same shapes for the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Check_If_Grounded_Sidescroller : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share one set of flags and overwrite each other's results.
    /// </summary>
    public static bool westSideHit2D;
    public static bool eastSideHit2D;
    public static bool wallHit2D;
    public static bool isGrounded_Sidescroller;

    /// <summary>
    /// Side boxes are centred 0.1 to either side of the capsule's x, 0.2 apart.
    /// </summary>
    float wallPosOffset = 0.1f;
    float wallHeight = 1.4f;
    float wallYOffset = 0.5f;
    float wallSizeMultiplier = 1f;
    Vector2 wallSize;

    /// <summary>
    /// The ground circle is centred 0.3 above the transform's position.
    /// </summary>
    float bottom = 0.3f;
    float radius;
    Vector2 pos;
    Vector2 wallPos;
    Vector3 capsuleStart;
    Vector3 capsuleEnd;
    CapsuleCollider2D capsule;
    public LayerMask myLayerMask;

    /// <summary>
    /// Zero-length box casts work as overlap tests; each result is true when a collider on
    /// myLayerMask lies inside that box.
    /// </summary>
    void WallCheck ()
    {
        eastSideHit2D = Physics2D.BoxCast(new Vector2(wallPos.x + wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0), 0, myLayerMask);
        westSideHit2D = Physics2D.BoxCast(new Vector2(wallPos.x - wallPosOffset, wallPos.y), wallSize, 0, new Vector2(0, 0), 0, myLayerMask);
    }

    /// <summary>
    /// The circle is re-centred here from the live transform, and its radius is the value set in
    /// Update or OnEnable.
    /// </summary>
    void GroundCheck ()
    {
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);
        isGrounded_Sidescroller = Physics2D.CircleCast(pos, radius, new Vector2(0, 0), 0, myLayerMask);
        // Both sides touching forces grounded even when the circle finds nothing below.
        if (eastSideHit2D && westSideHit2D)
        {
            isGrounded_Sidescroller = true;
        }
    }

    /// <summary>
    /// Runs in the editor: it refreshes every derived value from the current collider, then draws
    /// the circle and both boxes in red.
    /// </summary>
    void OnDrawGizmos()
    {
        capsule = GetComponent<CapsuleCollider2D>();
        radius = capsule.bounds.extents.x * 0.7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(pos, radius);


        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
        Gizmos.DrawWireCube(new Vector3(wallPos.x + wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0));
        Gizmos.DrawWireCube(new Vector3(wallPos.x - wallPosOffset, wallPos.y), new Vector3(wallSize.x, wallSize.y, 0));
    }

    /// <summary>
    /// Example for a capsule 1 wide and 2 tall: the radius is 0.35 with the centre 0.3 up, so the
    /// circle reaches 0.05 below the origin. The boxes are 0.5 by 1.4, centred 0.5 up, and span
    /// x−0.35..x+0.15 and x−0.15..x+0.35.
    /// </summary>
    void Update()
    {
        capsule = GetComponent<CapsuleCollider2D>();
        radius = capsule.bounds.extents.x * 0.7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);

        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);

        // WallCheck must come first so GroundCheck's both-sides rule uses current results.
        WallCheck();
        GroundCheck();
    }

    /// <summary>
    /// Fills the derived sizes before the first Update; the static flags are not touched here.
    /// </summary>
    void OnEnable ()
    {
        capsule = GetComponent<CapsuleCollider2D>();
        radius = capsule.bounds.extents.x * 0.7f;
        pos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + bottom);

        wallPos = new Vector2(capsule.transform.position.x, capsule.transform.position.y + wallYOffset);
        wallSize = new Vector2(capsule.bounds.extents.x * wallSizeMultiplier, capsule.bounds.extents.y * wallHeight);
    }

    void FixedUpdate()
    {
    }
}
