/*
 * Makes the enemy hop straight up every jumpRate seconds with an impulse equal to speed. The
 * counter runs 1, 2, then resets, so jumps 3, 6, 9 and so on get one extra unit of impulse before
 * speed returns to its starting value.
 */
using UnityEngine;

public class LD40_EnemyJump_Script : MonoBehaviour {
    public float jumpRate = 3f;

    public float speed = 1f;
    private int bigJumpNumber = 2;

    private int jumpCounter;

    private float nextJump;
    private float initialSpeed;

    private Rigidbody2D rb;
    private SpriteRenderer spRend;

    private void Start () {
        initialSpeed = speed;
        rb = this.GetComponent<Rigidbody2D>();
    }

	private void Update () {

        if (Time.time > nextJump) {

            if (jumpCounter >= bigJumpNumber){
                jumpCounter = -1;
                speed += 1;
            }
            jumpCounter += 1;

           rb.AddForce(new Vector2(0f, speed), ForceMode2D.Impulse);
            nextJump = Time.time + jumpRate;
            speed = initialSpeed;
        }
	}



}
