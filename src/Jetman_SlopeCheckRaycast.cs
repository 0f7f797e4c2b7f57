/*
 * Helps this object climb slopes. Every frame it casts two rays down from 0.5 units above the
 * pivot, one at the centre and one 0.35 units ahead in the facing direction, and turns the two
 * ground hits into a slope angle. On an uphill of 12 to 45 degrees, with the box above the pivot
 * clear and an arrow key held, it eases the object upward.
 */
using UnityEngine;

public class Jetman_SlopeCheckRaycast : MonoBehaviour
{

	private bool triggered;
	private Animator anim;

	public LayerMask myLayerMask;

	private float rayCastYOffset = 0.5f;
	private float rayCastXOffset = 0.35f;
	private float inbetweenRayCastOffset = 0.05f;
	private float maxAngle = 45f;
	private float minAngle = 12f;

	private float deltaX;
	private float deltaY;
	private Vector2 sideCoordinates;
	private Vector2 centerCoordinates;
	private float slopeAngle;
	private float rayCastDistance = 0.75f;

	private Vector2 boxPosition;
	private float boxSize = 0.375f;
	private float boxYOffset = 0.2f;


	void Start ()
	{

	}
	
	void Update ()
	{
		slopeCheck();
	}


	void OnDrawGizmosSelected ()
	{
		boxPosition = new Vector2(transform.position.x, transform.position.y + boxYOffset);
		Gizmos.DrawWireCube(boxPosition, new Vector3(boxSize, boxSize, boxSize));
	}

	void slopeCheck ()
	{
		
		// Only the sign of the offsets changes, so the side ray always sits ahead in the facing
		// direction.
		if(Mover_2D_Jetman.facingRight){
			rayCastXOffset = Mathf.Abs(rayCastXOffset);
			inbetweenRayCastOffset = Mathf.Abs(inbetweenRayCastOffset);
		}
		else{
			rayCastXOffset = -Mathf.Abs(rayCastXOffset);
			inbetweenRayCastOffset = -Mathf.Abs(inbetweenRayCastOffset);
		}

		boxPosition = new Vector2(transform.position.x, transform.position.y + boxYOffset);
		// A zero-distance box cast is an overlap test of a 0.375 square 0.2 units above the pivot;
		// any hit blocks the climb.
		RaycastHit2D boxHit = Physics2D.BoxCast(boxPosition, new Vector2(boxSize, boxSize), 0f, transform.up, 0f, myLayerMask);
		Debug.DrawRay(new Vector2(transform.position.x + rayCastXOffset, transform.position.y + rayCastYOffset),
			-transform.up,
			Color.green,
			1f,
			false);

		RaycastHit2D hit_centerOffset = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + rayCastYOffset), -transform.up, rayCastDistance, myLayerMask);
		if(hit_centerOffset.collider != null){
			centerCoordinates = hit_centerOffset.point;
		}

		RaycastHit2D hit_sideOffset = Physics2D.Raycast(new Vector2(transform.position.x + rayCastXOffset, transform.position.y + rayCastYOffset), -transform.up, rayCastDistance, myLayerMask);
		if(hit_sideOffset.collider != null){
			sideCoordinates = hit_sideOffset.point;
		}
			
		// Both rays must hit this frame, so hit points kept from earlier frames are never mixed
		// in.
		if(hit_sideOffset.collider && hit_centerOffset.collider){

			deltaX = centerCoordinates.x - sideCoordinates.x;
			deltaY = centerCoordinates.y - sideCoordinates.y;
			// Facing right with ground 0.2 higher ahead gives deltaX −0.35 and deltaY −0.2. Atan2
			// is then about −150°, and adding 180 gives about 30°. The facing-left formula gives
			// the same 30°, while flat ground and downhills fall outside 12–45.
			if(Mover_2D_Jetman.facingRight) slopeAngle = 180f + (Mathf.Rad2Deg * Mathf.Atan2(deltaY,deltaX));
			else slopeAngle = -1f * (Mathf.Rad2Deg * Mathf.Atan2(deltaY,deltaX));
			Debug.Log(slopeAngle);

			if(slopeAngle < maxAngle && slopeAngle > minAngle && !boxHit){
				if(Input.GetKey("left") || Input.GetKey("right")){
					// The target is y minus deltaY, which lies above on an uphill; under 30° the
					// object moves at 2.5 units per second, steeper slopes at 5.
					if(slopeAngle < 30f) transform.position = Vector2.MoveTowards(transform.position, new Vector2 (transform.position.x,transform.position.y-deltaY), Time.deltaTime*2.5f);
					else transform.position = Vector2.MoveTowards(transform.position, new Vector2 (transform.position.x,transform.position.y-deltaY), Time.deltaTime*5f);
				}
			}

		}
		else return;
		
	}

}
