/*
 * Sets a Player's 2D gravity scale to 0.2 while it is inside this trigger, and puts back the value
 * saved on entry when it leaves.
 */
using UnityEngine;

public class Jetman_GravityZone_Script : MonoBehaviour
{
	private Rigidbody2D playerRB;
	private float initialGrav;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.tag == "Player"){
			playerRB = other.gameObject.GetComponent<Rigidbody2D>();
			initialGrav = playerRB.gravityScale;
			playerRB.gravityScale = 0.2f;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if(other.gameObject.tag == "Player"){
			playerRB = other.gameObject.GetComponent<Rigidbody2D>();
			// This relies on the entry having stored initialGrav first.
			playerRB.gravityScale = initialGrav;
		}
	}
}
