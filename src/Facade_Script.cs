/*
 * Hides the sprite until the player enters the 2D trigger. It then shows the sprite, plays the
 * segmentName clip from the start, and turns off the circle collider so this happens once.
 */
using UnityEngine;

public class Facade_Script : MonoBehaviour {
	Animator anim;
	public string segmentName;

	void Awake() {
		anim = GetComponent<Animator>();
		GetComponent<SpriteRenderer>().enabled = false;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag("Player")) {
			GetComponent<CircleCollider2D>().enabled = false;
			GetComponent<SpriteRenderer>().enabled = true;
			anim.Play(segmentName, 0, 0f);
		}
	}

}
