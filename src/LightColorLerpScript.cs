/*
 * Shifts the light from its starting color toward TargetColor each frame, either ping-ponging back
 * and forth or, with singleLerp, moving once and staying there.
 */
using UnityEngine;

public class LightColorLerpScript : MonoBehaviour
{
	public float speed = 1f;
	Color InitialColor;
	public Color TargetColor;
	float lerpDuration;
	public float speedRandomizationAmount;
	float randomOffset;
	Color LerpedColor;
	public bool singleLerp;
	Light lt;

	// Use this for initialization
	void Start ()
	{
		lt = GetComponent<Light> ();
		InitialColor = lt.color;
	}

	// Update is called once per frame
	void Update ()
	{
		randomOffset = Random.Range (-speedRandomizationAmount, speedRandomizationAmount);

		if (singleLerp) {
			// Grows by speed every frame without bound, but Color.Lerp clamps t, so a speed of 0.1
			// reaches TargetColor after 10 frames and holds it.
			lerpDuration += speed;
		} else {
			lerpDuration = Mathf.PingPong (Time.time * (speed + randomOffset), 1);
		}

		LerpedColor = Color.Lerp (InitialColor, TargetColor, lerpDuration);
		lt.color = LerpedColor;
	}
}
