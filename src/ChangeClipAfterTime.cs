/*
 * Plays the animator state named clipToChangeTo once, timeUntilChange seconds after Start.
 */
using UnityEngine;

public class ChangeClipAfterTime : MonoBehaviour {

	Animator anim;
	public float timeUntilChange;
	public string clipToChangeTo;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		Invoke ("ChangeClip", timeUntilChange);
	}
	
void ChangeClip()
		{
			anim.Play (clipToChangeTo);
		}

}
