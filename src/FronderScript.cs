/*
 * Starts initialClip after a random delay of 0 to 1 second, so copies of the object begin at
 * different times.
 */
using UnityEngine;

public class FronderScript : MonoBehaviour {
	float	offsetAmount;
	Animator	anim;
	public string initialClip;

	void Start() {
		offsetAmount = Random.Range(0f, 1f);
		anim = GetComponent<Animator>();
		Invoke("PlayInitialAnimation", offsetAmount);
	}

	void PlayInitialAnimation() {
		anim.Play(initialClip);
	}

}
