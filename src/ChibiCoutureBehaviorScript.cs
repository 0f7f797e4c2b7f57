/*
 * Moves the sprite back and forth on a smoothed path around its starting local position, with
 * independent horizontal and vertical ping-pong. FixedUpdate advances two progress values between
 * 0 and 1, and Update maps them onto the bounds with SmoothStep. The animator's ModeNumber is 0
 * while moving right and 1 while moving left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiCoutureBehaviorScript : MonoBehaviour {

	public float xLength = 4;
	public float yHeight = 1;
	public float speed = 0.025f;

	private Animator anim;

	private float xMin = -4;
	private float xMax = 4;
	private float yMin = -1;
	private float yMax = 1;
	private float magX;
	private float xSpeed;
	private float magY;
	private float ySpeed;
	private Vector2 initialPosition;

	private float xProgress = 0;
	private bool facingRight;

	private float yProgress = 0;
	private bool movingUp;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();

		initialPosition = transform.localPosition;

		// The bounds are symmetric about initialPosition, so xLength 4 spans -4 to 4 and gives
		// magX 8.
		xMin = -xLength;
		xMax = xLength;
		yMin = -yHeight;
		yMax = yHeight;
		magX = xMax - xMin;
		magY = yMax - yMin;
		// With the defaults, xSpeed is 0.025 / 8 = 0.003125 per physics step, about 320 steps per
		// sweep; ySpeed is 0.025 / 2 = 0.0125, or 80 steps.
		xSpeed = speed / magX; //these two numbers should normalize the speed
		ySpeed = speed / magY; //..should normalize the speed
	}
	
	// Update is called once per frame
	void Update () {

		transform.localPosition = new Vector3(initialPosition.x + Mathf.SmoothStep(xMin, xMax, xProgress), initialPosition.y + Mathf.SmoothStep(yMin, yMax, yProgress), 0);
	
	}

	void FixedUpdate() {
		// Progress can pass 1 or 0 by up to one step before it reverses; SmoothStep clamps its
		// input, so the sprite holds at the bound for that step.
		if(xProgress >= 1) {
			facingRight = false;
			anim.SetFloat("ModeNumber", 1);
		}
		if(xProgress <= 0) {
			facingRight = true;
			anim.SetFloat("ModeNumber", 0);
		}

		if(facingRight) {
			xProgress += xSpeed;
		} else {
			xProgress -= xSpeed;
		}

		if(yProgress >= 1) {
			movingUp = false;
		}
		if(yProgress <= 0) {
			movingUp = true;
		}

		if(movingUp) {
			yProgress += ySpeed;
		} else {
			yProgress -= ySpeed;
		}
	}

}
