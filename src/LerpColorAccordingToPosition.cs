/*
 * Tints the sprite by world Z. InverseLerp clamps to 0..1, so with minimumZ 0 and maximumZ 10 a z
 * of 5 gives the halfway color, and any z outside that range keeps the end color.
 */
using UnityEngine;

public class LerpColorAccordingToPosition : MonoBehaviour
{
	[Header ("Only Z axis has been implemented, currently!")]
	public float maximumZ;

	public float minimumZ;
	public Color maxColor;
	public Color minColor;
	float myT;
	SpriteRenderer spRend;

	// Use this for initialization
	void Start ()
	{
		spRend = GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update ()
	{
		myT = Mathf.InverseLerp (minimumZ, maximumZ, transform.position.z);
		spRend.color = Color.Lerp (minColor, maxColor, myT);
	}
}
