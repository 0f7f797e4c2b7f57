/*
 * Moves this renderer's main texture tiling back and forth between an initial scale and a target
 * scale. Every frequency seconds ChangeTargets picks a new random target. Update sets the scale
 * each frame, and ChangeTargets only changes where the ping-pong ends.
 */
using UnityEngine;

public class TilingLerpScript : MonoBehaviour {

	// Defining variables:

	// Our initial and target tiling values, on the X axis and on the Y axis
	public float InitialTilingX;
	public float TargetTilingX;
	public float InitialTilingY;
	public float TargetTilingY;

	// A speed at which our values will lerp
	public float speed = 1f;

	// A float used to calculate our lerp between both values
	private float lerpDuration;

	// The values that will be outputted by our Lerp()
	private float LerpedTilingX;
	private float LerpedTilingY;

	public float frequency;

	public float targetRandomizationAmount;

	private Renderer rend;

	void Start ()
	{
		// Caching the Renderer
		rend = GetComponent <Renderer>();

		InvokeRepeating ("ChangeTargets", 0, frequency);
	}

	void Update () {

		// This make the lerpDuration fluctuate between 0 and 1 : 
		// Time.Time increase from 0 to infinity,
		// So if we get the time, we multiply it our speed, then 
		// we clamp it using PingPong, it make our value "Ping-pong" between 0 and 1
		lerpDuration = Mathf.PingPong(Time.time * speed, 1);

		// Calculating texture scales depending on the 'lerpDuration'
		LerpedTilingX = Mathf.Lerp (InitialTilingX, TargetTilingX, lerpDuration);
		LerpedTilingY = Mathf.Lerp (InitialTilingY, TargetTilingY, lerpDuration);

		// Reading rend.material gives this renderer its own material copy, so other objects that
		// share the material keep their tiling.
		rend.material.mainTextureScale = new Vector2 (LerpedTilingX, LerpedTilingY);

	}

	void ChangeTargets ()
	{
		// The target lies between the initial tiling and targetRandomizationAmount. For example,
		// InitialTilingX 1 and an amount of 3 give a target between 1 and 3. With speed 1, one
		// full out-and-back cycle takes 2 seconds.
		TargetTilingX = Random.Range (InitialTilingX, targetRandomizationAmount);
		TargetTilingY = Random.Range (InitialTilingY, targetRandomizationAmount);

	}

	void OnDisable ()
	{

		CancelInvoke ();
	}
		
}
