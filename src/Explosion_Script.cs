/*
 * Nudges the object up to 0.2 units on each axis, plays the explosion clip from its start, and
 * destroys the object after 0.4 seconds.
 */
using UnityEngine;

public class Explosion_Script : MonoBehaviour {
	Animator anim;

	void Start () {
		transform.position = transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
		anim = GetComponentInChildren<Animator>();
		anim.Play("Explosion7", 0, 0f);
		Destroy(this.gameObject, 0.4f);
	}

}
