/*
 * At start, sets the Rigidbody2D velocity along the object's up direction, so the initial speed
 * equals speed.
 */
using UnityEngine;

public class SetInitialVelocity_2D : MonoBehaviour {

    Rigidbody2D rb;
    public float speed;



    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.up * speed;

    }
	
}
