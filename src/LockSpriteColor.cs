/*
 * Reapplies the sprite's starting color every LateUpdate, undoing color changes made earlier that
 * frame.
 */
using UnityEngine;

public class LockSpriteColor : MonoBehaviour
{
	private Color initialColor;
	private SpriteRenderer rend;

	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<SpriteRenderer> ();
		initialColor = rend.color;
	}

	void LateUpdate ()
	{
		rend.color = initialColor;
	}
}
