/*
 * Each frame, points this body's up axis at the second child of Bunnyman and sets its velocity
 * along that axis at one unit per second.
 */
using UnityEngine;

public class LD40_HomingScript : MonoBehaviour {

    public Transform target;

    private float speed = 1f;

    private Rigidbody2D rb;

	private void Start () {
        target = GameObject.Find("Bunnyman").transform.GetChild(1).transform;
        rb = this.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	private void Update () {
        transform.up = target.transform.position - this.transform.position;
        rb.velocity = transform.up * speed;
    }
}
