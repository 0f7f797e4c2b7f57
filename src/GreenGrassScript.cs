/*
 * Plays a grass sway clip at double speed and replays it once it has finished. With useRandomClip,
 * one of 14 named clips is fixed at Start; otherwise clipName is used. Replays are checked on a
 * timer and whenever a Player-tagged collider enters the trigger.
 */
using UnityEngine;

public class GreenGrassScript : MonoBehaviour {
	int		randomClipNumber;
	public	bool useRandomClip;
	public	string clipName;
	Animator anim;

	void Start() {
		anim = GetComponent<Animator>();
		// The int range gives 1 to 14, one value for each named clip.
		randomClipNumber = Random.Range(1, 15);
		// The first check waits the x position wrapped into 0 to 10 seconds, so x 23.5 waits 3.5 s
		// and x -2 waits 8 s, then repeats every 5 s.
		InvokeRepeating("RestartAnimation", Mathf.Repeat(transform.position.x, 10f), 5f);
		if (useRandomClip) {
			if (randomClipNumber == 1) { anim.Play("GrassA"); }
			if (randomClipNumber == 2) { anim.Play("GrassB"); }
			if (randomClipNumber == 3) { anim.Play("GrassC"); }
			if (randomClipNumber == 4) { anim.Play("GrassD"); }
			if (randomClipNumber == 5) { anim.Play("GrassE"); }
			if (randomClipNumber == 6) { anim.Play("GrassF"); }
			if (randomClipNumber == 7) { anim.Play("GrassF_Small"); }
			if (randomClipNumber == 8) { anim.Play("GrassG"); }
			if (randomClipNumber == 9) { anim.Play("GrassH"); }
			if (randomClipNumber == 10) { anim.Play("GrassJ"); }
			if (randomClipNumber == 11) { anim.Play("GrassK"); }
			if (randomClipNumber == 12) { anim.Play("GrassL"); }
			if (randomClipNumber == 13) { anim.Play("GrassM"); }
			if (randomClipNumber == 14) { anim.Play("GrassN"); }
		} else {
			anim.Play(clipName, 0, 0f);
		}
		anim.speed = 2f;
	}

	void RestartAnimation() {
		// Only a finished state, with normalized time past 1, is restarted; a clip still playing
		// is left alone.
		if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f) {
			if (useRandomClip) {
				if (randomClipNumber == 1) { anim.Play("GrassA", 0, 0f); }
				if (randomClipNumber == 2) { anim.Play("GrassB", 0, 0f); }
				if (randomClipNumber == 3) { anim.Play("GrassC", 0, 0f); }
				if (randomClipNumber == 4) { anim.Play("GrassD", 0, 0f); }
				if (randomClipNumber == 5) { anim.Play("GrassE", 0, 0f); }
				if (randomClipNumber == 6) { anim.Play("GrassF", 0, 0f); }
				if (randomClipNumber == 7) { anim.Play("GrassF_Small", 0, 0f); }
				if (randomClipNumber == 8) { anim.Play("GrassG", 0, 0f); }
				if (randomClipNumber == 9) { anim.Play("GrassH", 0, 0f); }
				if (randomClipNumber == 10) { anim.Play("GrassJ", 0, 0f); }
				if (randomClipNumber == 11) { anim.Play("GrassK", 0, 0f); }
				if (randomClipNumber == 12) { anim.Play("GrassL", 0, 0f); }
				if (randomClipNumber == 13) { anim.Play("GrassM", 0, 0f); }
				if (randomClipNumber == 14) { anim.Play("GrassN", 0, 0f); }
			} else {
				anim.Play(clipName, 0, 0f);
			}
		}
	}

	void OnDisable() {
		// Start runs only once, so the timer does not resume if the component is enabled again.
		CancelInvoke();
	}

	private void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			RestartAnimation();
		}
	
	}
}
