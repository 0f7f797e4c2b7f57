/*
 * Drives a follower's sprite Animator from its transform. Every 0.1 seconds ChangeFacing maps the
 * Y rotation to one of eight 45-degree sectors and writes "AnimNumber". Update measures speed to
 * choose a mode for "ModeNumber". Whenever the Follower_CheckIfGrounded component on the same
 * object reports not grounded, flyMode overrides that mode. Start picks a random animator speed
 * between 0.8 and 1.2.
 */
using UnityEngine;

public class SpriteFacingMecanim_Follower : MonoBehaviour {
	
	private Animator anim;
	public bool setMode;
	public int mode = 1;
	public int moveMode = 1;
	public bool idleWhenSlow;
	public bool setRunMode = true;
	private Vector3 previousPosition;
	public float curSpeed;
	private float timeSpentIdle;

	public float flyMode = 4;

	private Follower_CheckIfGrounded fcig;
	
	
	// Use this for initialization
	void Start ()
	{
		fcig = GetComponent <Follower_CheckIfGrounded> ();
		anim = GetComponentInChildren <Animator>();
		
		anim.speed = Random.Range (.8f, 1.2f);

		InvokeRepeating ("ChangeFacing", .1f, .1f);
	}
		
	void ChangeFacing ()
	{
		
		// The sectors are centred on multiples of 45 degrees. For example, a Y angle of 100 falls
		// between 67.5 and 112.5 and sets 6, while 350 and 10 both set 8.
		if (anim.isInitialized) {


			if (transform.eulerAngles.y >= 22.5f) {

				if (transform.eulerAngles.y < 67.5f) {
					
					anim.SetFloat ("AnimNumber", 9);
				}
				
			}
			
			if (transform.eulerAngles.y >= 67.5f) {
				if (transform.eulerAngles.y < 112.5f) {
					
					anim.SetFloat ("AnimNumber", 6);
				}
				
			}
			
			
			
			if (transform.eulerAngles.y >= 112.5f) {
				if (transform.eulerAngles.y < 157.5f) {
					
					anim.SetFloat ("AnimNumber", 3);
				}
				
			}


			
			if (transform.eulerAngles.y >= 157.5f) {
				if (transform.eulerAngles.y < 202.5f) {
					
					anim.SetFloat ("AnimNumber", 2);
				}
				
			}
			
			
			if (transform.eulerAngles.y >= 202.5f) {
				if (transform.eulerAngles.y < 247.5f) {
					
					anim.SetFloat ("AnimNumber", 1);
				}
				
			}
		
			
			if (transform.eulerAngles.y >= 247.5f) {
				if (transform.eulerAngles.y < 292.5f) {
					
					anim.SetFloat ("AnimNumber", 4);
				}
				
			}
			
			
			if (transform.eulerAngles.y >= 292.5f) {
				if (transform.eulerAngles.y < 337.5f) {
					
					anim.SetFloat ("AnimNumber", 7);
				}
				
			}
			
			
			if ((transform.eulerAngles.y >= 337.5f && transform.eulerAngles.y <= 360) || 
			    (transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 22.5f)) {
				
				anim.SetFloat ("AnimNumber", 8);
				
			}


		}

		
	}
	
	
	
	void Update ()
	{
		
		if (idleWhenSlow) {
			
			// This writes the mode chosen in the previous frame, because mode is updated only
			// further down.
			if (setMode) {
				anim.SetFloat ("ModeNumber", mode);
			}
			
			
			Vector3 delta = transform.position - previousPosition;
			
			// previousPosition starts at the origin, so the first frame measures distance from
			// there.
			curSpeed = delta.magnitude / Time.deltaTime;
			
			previousPosition = transform.position;
			
			if (curSpeed <= .1f) {
				
				// A fixed 0.1 is added for each slow frame, whatever the frame time. In float
				// arithmetic the third frame gives exactly 0.3, so mode becomes 0 on the fourth
				// consecutive slow frame.
				timeSpentIdle += .1f;
				
				if (timeSpentIdle > .3f) {
					
					mode = 0;
				}
				
				
			} else if (curSpeed > 4 && setRunMode) {
				
				mode = 7;
				
			} else {
				
				mode = moveMode;
				timeSpentIdle = 0f;
			}
			
			
		}


		// This runs whether or not idleWhenSlow is set, and it overwrites ModeNumber after the
		// setMode write.
		if (!fcig.isGrounded_Follower) {
			anim.SetFloat ("ModeNumber", flyMode);
		}

		
		
		
	}
	
	

}
