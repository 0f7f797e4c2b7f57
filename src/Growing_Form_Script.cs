/*
 * Shows a hidden sprite that grows while the player stays in its trigger and shrinks after they
 * leave. The 3D and 2D handlers share the same logic, and the 2D ones also raise sound flags.
 * colliding marks the grown state, exited records whether the player has left, and limiter blocks
 * a second grow until a shrink has played. Both clips start only after the current clip has
 * finished and no transition is running, so neither is cut short. The sprite stays visible after
 * shrinking.
 */
using UnityEngine;

public class Growing_Form_Script : MonoBehaviour {

	bool colliding;
	bool exited;
	bool limiter = true;
	public string upClipName;
	public string downClipName;

	Animator anim;
	
	void Awake () {
		anim = GetComponent<Animator>();
		GetComponent<SpriteRenderer>().enabled = false;
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Player")) {
			exited = false;
		}
	}

	void OnTriggerStay(Collider other) {
		if (other.CompareTag ("Player")) {
			GetComponent<SpriteRenderer>().enabled = true;
			// A grow starts only from the shrunk state, with the player still inside.
			if (limiter && !colliding && !exited) {
				if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0)) {
					anim.Play(upClipName, 0, 0f);
					exited = false;
					colliding = true;
					limiter = false;
				}
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.CompareTag ("Player")) {
			exited = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Player")) {
			AudioManagerScript.mazeGF_Up_SoundBool = true;
			exited = false;
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.CompareTag ("Player")) {
			GetComponent<SpriteRenderer>().enabled = true;
			if (limiter && !colliding && !exited) {
				if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0)) {
					anim.Play(upClipName, 0, 0f);
					exited = false;
					colliding = true;
					limiter = false;
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.CompareTag ("Player")) {
			AudioManagerScript.mazeGF_Down_SoundBool = true;
			exited = true;
		}
	}

	void FixedUpdate() {
		if (colliding && exited) {
			// The shrink waits for the grow clip to finish, then re-arms limiter for the next
			// stay.
			if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0)) {
				anim.Play(downClipName, 0, 0f);
				colliding = false;
				limiter = true;
			}
		}
	}

}
