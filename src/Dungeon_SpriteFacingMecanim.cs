/*
 * Picks a sprite frame from the direction of movement relative to the camera. Update measures
 * per-frame X/Z velocity and can switch the mode to idle. ChangeFacing runs every 0.025 seconds
 * after a 2-second delay. It turns that velocity into one of four facings, finds
 * "dungeonMainCamera" once, and uses the angle between the sprite's and the camera's forward
 * vectors. Together these select "AnimNumber".
 */
using UnityEngine;

public class Dungeon_SpriteFacingMecanim : MonoBehaviour {

	private float deltaX;
	private float deltaZ;

	private GameObject myMainCamera;
	private bool cameraFound;
	private bool cameraFinderBool;

	public Transform spritePosition;
	public Transform cameraPosition;

	public int spriteFacing;
	private float slopeAngle;

	private float oldX;
	private float oldZ;

	private float displacementX;
	private float displacementZ;
	private float newX;
	private float newZ;

	private float velocityX;
	private float velocityZ;
	public float velocityThreshold;

	private Animator anim;
	public bool setMode;

	public int mode = 1;
	public int moveMode = 1;

	public bool idleWhenSlow;
	public float idleSpeed = 0.1f;
	private Vector3 previousPosition;
	public float curSpeed;

	// Use this for initialization
	void Start () {
		oldX = transform.position.x;
		oldZ = transform.position.z;
		anim = GetComponentInChildren<Animator> ();
		anim.speed = Random.Range (0.8f, 1.2f);

		// Until the first call, after 2 seconds, AnimNumber keeps its initial value.
		InvokeRepeating ("ChangeFacing", 2f, 0.025f);


	}

	void OnEnable() {
		// Start runs only once, so enabling the object again resumes ChangeFacing here.
		if (anim) InvokeRepeating ("ChangeFacing", 2f, 0.025f);
	}

	void OnDisable() {
		CancelInvoke ();
	}

	void ChangeFacing() {

		// Finding the camera takes two calls: one locates the object, the next stores its
		// transform.
		if (cameraFinderBool == false) {
			
			if (cameraFound) {							
				cameraPosition = myMainCamera.transform;
				cameraFinderBool = true;
			
			} else {				

				if (GameObject.Find ("dungeonMainCamera")) {
					myMainCamera = GameObject.Find ("dungeonMainCamera");
					cameraFound = true;
				}
			}		
		}			

		// X wins over Z. With a threshold of 1, velocityX 0.5 and velocityZ 3 give facing 2. If
		// neither axis passes the threshold, the old facing stays.
		if (velocityX > velocityThreshold) {
			spriteFacing = 1;		
		} else if (velocityX < -velocityThreshold) {
			spriteFacing = 3;		
		} else if (velocityZ > velocityThreshold) {
			spriteFacing = 2;		
		} else if (velocityZ < -velocityThreshold) {
			spriteFacing = 4;		
		}
			
		if (cameraFinderBool && spritePosition != null && cameraPosition != null) {
			deltaX = spritePosition.forward.x - cameraPosition.forward.x;
			deltaZ = spritePosition.forward.z - cameraPosition.forward.z;
			// Atan2 returns degrees in the range −180 to 180.
			slopeAngle = Mathf.Atan2(deltaZ, deltaX)*Mathf.Rad2Deg;
			
		}


		// Each facing rotates the same four values, 6, 2, 4 and 8, one step. At 45° facing 1 gives
		// 2 and facing 2 gives 6. Angles outside these windows leave AnimNumber unchanged.
		if (spriteFacing == 1) {
			if (slopeAngle >= 170 || slopeAngle < -170 || slopeAngle >= -10 && slopeAngle < 10) {anim.SetFloat ("AnimNumber", 6);}
			if (slopeAngle >= 40 && slopeAngle < 50) {anim.SetFloat ("AnimNumber", 2);}
			if (slopeAngle >= 85 && slopeAngle < 95) {anim.SetFloat ("AnimNumber", 4);}
			if (slopeAngle >= 130 && slopeAngle <= 140) {anim.SetFloat ("AnimNumber", 8);}
		}

		if (spriteFacing == 2) {
			if (slopeAngle >= 170 || slopeAngle < -170 || slopeAngle >= -10 && slopeAngle < 10) {anim.SetFloat ("AnimNumber", 8);}
			if (slopeAngle >= 40 && slopeAngle < 50) {anim.SetFloat ("AnimNumber", 6);}
			if (slopeAngle >= 85 && slopeAngle < 95) {anim.SetFloat ("AnimNumber", 2);}
			if (slopeAngle >= 130 && slopeAngle <= 140) {anim.SetFloat ("AnimNumber", 4);}
		}

		if (spriteFacing == 3) {
			if (slopeAngle >= 170 || slopeAngle < -170 || slopeAngle >= -10 && slopeAngle < 10) {anim.SetFloat ("AnimNumber", 4);}
			if (slopeAngle >= 40 && slopeAngle < 50) {anim.SetFloat ("AnimNumber", 8);}
			if (slopeAngle >= 85 && slopeAngle < 95) {anim.SetFloat ("AnimNumber", 6);}
			if (slopeAngle >= 130 && slopeAngle <= 140) {anim.SetFloat ("AnimNumber", 2);}
		}

		if (spriteFacing == 4) {
			if (slopeAngle >= 170 || slopeAngle < -170 || slopeAngle >= -10 && slopeAngle < 10) {anim.SetFloat ("AnimNumber", 2);}
			if (slopeAngle >= 40 && slopeAngle < 50) {anim.SetFloat ("AnimNumber", 4);}
			if (slopeAngle >= 85 && slopeAngle < 95) {anim.SetFloat ("AnimNumber", 8);}
			if (slopeAngle >= 130 && slopeAngle <= 140) {anim.SetFloat ("AnimNumber", 6);}
		}



	}

	// Update is called once per frame
	void Update () {		
		
		transform.eulerAngles = Vector3.zero;
		if (anim && setMode) {
			// ModeNumber is written before the idle check below, so the animator gets the mode
			// from the previous frame.
			anim.SetFloat ("ModeNumber", mode);
		}
		if (idleWhenSlow) {
			Vector3 displacement = transform.position - previousPosition;
			// previousPosition starts at the origin, so the first frame reports a large speed
			// unless the object starts near it.
			curSpeed = displacement.magnitude / Time.deltaTime;
			previousPosition = transform.position;
			if (curSpeed <= idleSpeed) {
				mode = 0;
			} else {
				mode = moveMode;
			}
		}
			
		newX = transform.position.x;
		newZ = transform.position.z;

		displacementX = newX - oldX;
		displacementZ = newZ - oldZ;

		// Velocity is displacement since the last frame divided by frame time; oldX/oldZ start
		// from the Start position.
		velocityX = displacementX / Time.deltaTime;
		velocityZ = displacementZ / Time.deltaTime;

		oldX = newX;
		oldZ = newZ;
	}
}
