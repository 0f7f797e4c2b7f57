/*
 * Sets sorting order from the y of the sprite's lower edge times -100, so lower sprites draw in
 * front, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Moving_Layer_Order : MonoBehaviour
{
	private SpriteRenderer rend;
	private float halfHeight;

	void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		halfHeight = -rend.bounds.extents.y;
	}

	void Update()
	{
		GetComponent<Renderer>().sortingOrder = (int)((transform.position.y + halfHeight) * -100);
	}
}
