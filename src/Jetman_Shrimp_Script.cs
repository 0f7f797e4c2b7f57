/*
 * Enemy that walks by way of Simple_2D_Movement_AI until the player comes near, then leaps toward
 * the spot where the player stood. Every second CheckForPlayer measures the distance. Within range
 * it hands control to FixedUpdate, which flies the enemy to the stored point, and ResetJump gives
 * control back one second later.
 */
using UnityEngine;

public class Jetman_Shrimp_Script : MonoBehaviour {
public Transform target;
private Vector3 positionSnapshot;
private bool triggered = false;
private Animator anim;
private Rigidbody2D rb;
Simple_2D_Movement_AI simpleAI;

	// Use this for initialization
	void Start () {
	simpleAI = GetComponent<Simple_2D_Movement_AI>();
	// The target is the second child of the object named Jetman, not its root.
	target = GameObject.Find ("Jetman").transform.GetChild(1);
	anim = GetComponentInChildren<Animator>();
	rb = GetComponent<Rigidbody2D>();
	// Start also runs this schedule, and OnEnable skips it on the first enable because rb is still
	// unset then, so the checks are never doubled.
	InvokeRepeating("CheckForPlayer", 1.0f, 1.0f);
	}

	void CheckForPlayer(){
		if(!triggered){
		float distance = Vector3.Distance(transform.position, target.position);
			if(distance < 4.0f){
			// Gravity is turned off and the AI disabled so that FixedUpdate's MoveTowards alone
			// sets the path during the jump.
			rb.gravityScale = 0.0f;
			rb.freezeRotation = false;
			simpleAI.enabled = false;
			anim.Play("Jetman_Shrimp_Jump", -1, 0.0f);
			triggered = true;
			Invoke("ResetJump", 1.0f);
			// The target's position is taken once, so the jump heads for where the player was, not
			// where the player goes.
			positionSnapshot = target.transform.position;
			}

		}
	}

	void ResetJump() {
	triggered = false;
	anim.Play("Jetman_Shrimp_Walk_Left", -1, 0.0f);
	simpleAI.enabled = true;
	transform.rotation = Quaternion.identity;
	rb.freezeRotation = true;
	rb.gravityScale = 1.0f;
	}

	void OnEnable() {
	// Start runs only once: enabled again, the shrimp ends a jump whose reset was cancelled and looks for the player anew.
	if(rb){
	if(triggered){ResetJump();}
	InvokeRepeating("CheckForPlayer", 1.0f, 1.0f);
	}
	}

	void OnDisable() {
	// This also cancels a pending ResetJump, which OnEnable then makes up for.
	CancelInvoke();
	}

	void FixedUpdate() {
		if(triggered){
		// The speed is 2 units per second, so a 1 s jump covers at most 2 units. Assigning the
		// Vector2 result sets z to 0.
		transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), positionSnapshot, 2.0f * Time.deltaTime);
		}
	}
}
