/*
 * On the first PlayerProjectile-layer trigger hit, fades the material from its starting colour
 * toward TargetColor over lerpDuration seconds. The object is destroyed when that time ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestructibleColliderScript : MonoBehaviour {

	private Color InitialColor;
	public Color TargetColor;

	private float distCovered;
	private float startTime;
	public float lerpDuration;

	private bool activated;
	private Renderer rend;

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer> ();
		InitialColor = rend.material.color;
	}

	IEnumerator lerpCoroutine ()
	{
		// Stops only on an exact colour match; destroying the object after lerpDuration also ends
		// the loop.
		while (rend.material.color != TargetColor) {
			float distCovered = (Time.time - startTime);
			float fracJourney = distCovered / lerpDuration;
			rend.material.color = Color.LerpUnclamped (InitialColor, TargetColor, fracJourney);

			yield return null;
		}
	}

	void OnTriggerEnter (Collider col)
	{
		// activated ensures that only the first hit starts the fade and the timed destroy.
		if (col.gameObject.layer == LayerMask.NameToLayer("PlayerProjectile") && activated == false) {
			activated = true;
			startTime = Time.time;
			StartCoroutine (lerpCoroutine ());
			Destroy (gameObject, lerpDuration);
		}			
	}
}
