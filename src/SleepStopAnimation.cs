/*
 * Freezes the first Animator under the root object while this component is active, unless that
 * Animator's object name contains "Sleep". Its speed goes back to 1 on disable.
 */
using UnityEngine;

public class SleepStopAnimation : MonoBehaviour {

	private Animator anim;

	void Start ()
	{

		// While sleeping, we don't want the NPC to animate, but we do want to reset to the normal animation.

		if (gameObject.transform.root.GetComponentInChildren <Animator> () != null) {
			anim = gameObject.transform.root.GetComponentInChildren <Animator> ();
		}

		if (anim != null) {
			if (!anim.gameObject.name.Contains ("Sleep")) {
				anim.speed = 0;
			}


		}
	}

	void OnDisable ()
	{
		if (anim != null) {
			anim.speed = 1;
		}
	}

}
