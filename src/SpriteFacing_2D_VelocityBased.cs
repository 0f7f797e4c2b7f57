/*
 * Picks an eight-way facing for a sprite Animator and writes it to the "AnimNumber" float. It
 * samples the object's position every repeatRate seconds, starting after one second, and uses the
 * change since the previous sample.
 */
using UnityEngine;

public class SpriteFacing_2D_VelocityBased : MonoBehaviour {

	private Animator anim;

	private float posX_1;
	private float posX_2;
	private float posY_1;
	private float posY_2;

	private Vector2 myVelocity;
	public float repeatRate = .1f;

	public float thresholdX = .025f;
	public float thresholdY = .1f;
	
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponentInChildren <Animator> ();
		posX_2 = transform.position.x;
		posY_2 = transform.position.y;

		
	InvokeRepeating ("GetCoordinate", 1, repeatRate);//every frame is a little extreme, of course.
		
	}
		
	void GetCoordinate ()
	{
		
		posX_1 = posX_2;
		posX_2 = transform.position.x;

		posY_1 = posY_2;
		posY_2 = transform.position.y;

		// This is displacement per interval, not speed, so the thresholds scale with repeatRate.
		// The first sample compares against the position at Start.
		myVelocity = new Vector2 (posX_2 - posX_1, posY_2 - posY_1);

		SetSprite ();
		
	}

	void SetSprite ()
	{

		// Movement within plus or minus thresholdX horizontally and plus or minus thresholdY
		// vertically sets nothing, so the last facing stays. For example, a change of (0.05, 0.2)
		// passes both thresholds and gives 9.
		if (myVelocity.x > thresholdX) {

			if (myVelocity.y > thresholdY) {
				
				anim.SetFloat ("AnimNumber", 9);
				
			} else if (myVelocity.y < -thresholdY) {
				
				anim.SetFloat ("AnimNumber", 3);
				
			} else {
				
				anim.SetFloat ("AnimNumber", 6);
				
			}
			
		} else if (myVelocity.x < -thresholdX) {

			if (myVelocity.y > thresholdY) {

				anim.SetFloat ("AnimNumber", 7);

			} else if (myVelocity.y < -thresholdY) {

				anim.SetFloat ("AnimNumber", 1);

			} else {
				
				anim.SetFloat ("AnimNumber", 4);
				
			}
			
		} else if (myVelocity.y > thresholdY) {
			
			anim.SetFloat ("AnimNumber", 8);
			
		} else if (myVelocity.y < -thresholdY) {
			
			anim.SetFloat ("AnimNumber", 2);
			
		}

	}
		
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
