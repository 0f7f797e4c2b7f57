/*
 * Turns arrow-key input into two Animator float parameters. AnimNumber keeps the last facing, laid
 * out like a numeric keypad (2 down, 8 up, 4 left, 6 right, corners 1/3/7/9). ArrowDown selects
 * the action: 0 idle, 1 move, 7 shift-move, 2 airborne, 3 and 4 ground attacks, 5 air attack. Once
 * an attack starts, further input is ignored until the layer-0 state has played through once.
 * Grounding comes from Check_If_Grounded.isGrounded.
 */
using UnityEngine;

public class KnightAnimatorScript : MonoBehaviour {

private bool isAttacking = false;
/// <summary>
/// These are static, so the latest axis values are readable without a reference to this component.
/// </summary>
public static float hRaw = 0;
public static float vRaw = 0;
public bool isFalling;

private Animator anim;

	// Use this for initialization
	void Start () {

	anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	hRaw = Input.GetAxisRaw ("Horizontal");
	vRaw = Input.GetAxisRaw ("Vertical");
    isFalling = false;

		//Idle Code
		if (hRaw == 0 && vRaw == -1) {
			anim.SetFloat("AnimNumber", 2);
		}
		if (hRaw == -1 && vRaw == -1) {
			anim.SetFloat("AnimNumber", 1);
		}
		if (hRaw == -1 && vRaw == 0) {
			anim.SetFloat("AnimNumber", 4);
		}
		if (hRaw == -1 && vRaw == 1) {
			anim.SetFloat("AnimNumber", 7);
		}
		if (hRaw == 0 && vRaw == 1) {
			anim.SetFloat("AnimNumber", 8);
		}
		if (hRaw == 1 && vRaw == 1) {
			anim.SetFloat("AnimNumber", 9);
		}
		if (hRaw == 1 && vRaw == 0) {
			anim.SetFloat("AnimNumber", 6);
		}
		if (hRaw == 1 && vRaw == -1) {
			anim.SetFloat("AnimNumber", 3);
		}
	// A normalizedTime above 1 means the current state has run past one full length, which ends
	// the attack lock.
	if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
			{
			isAttacking = false;
			}

	if (isAttacking == true) {
		return;
	}

	if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) {
		anim.SetFloat("ArrowDown", 1.0f);
		  if (Input.GetKey("left shift")) {
		  	anim.SetFloat("ArrowDown", 7.0f);
		  }
		}

	if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow)) {
		anim.SetFloat("ArrowDown", 0.0f);
		}

	// This comes after the arrow checks, so being airborne overrides 1 and 7 with 2.
	if (Check_If_Grounded.isGrounded == false && isAttacking == false) {
		anim.SetFloat("ArrowDown", 2.0f);
		}

	if (Input.GetKeyDown("x") && !Input.GetKey("left shift") && isAttacking == false){
			isAttacking = true;
			AttackFunction();
		
		}
	}

	/// <summary>
	/// The three branches cover every case and cannot overlap, so exactly one code is set.
	/// Restarting "New State" at time 0 resets normalizedTime, which lets the lock in Update time
	/// this attack.
	/// </summary>
	void AttackFunction() {
		//Run Attack 1
		if (Check_If_Grounded.isGrounded == true && !Input.GetKey("right") && !Input.GetKey("left") && !Input.GetKey("up") && !Input.GetKey("down"))
		{
		anim.Play ("New State", -1, 0f);
		anim.SetFloat("ArrowDown", 3.0f);
		}
		//Run Attack 2
		if (Check_If_Grounded.isGrounded == true && (Input.GetKey("right") || Input.GetKey ("left") || Input.GetKey("up") || Input.GetKey("down")))
		{
		anim.Play ("New State", -1, 0f);
		anim.SetFloat("ArrowDown", 4.0f);
		}
		//Jump Attack
		if (Check_If_Grounded.isGrounded == false)
		{
		anim.Play ("New State", -1, 0f);
		anim.SetFloat("ArrowDown", 5.0f);
		}
	}

}
