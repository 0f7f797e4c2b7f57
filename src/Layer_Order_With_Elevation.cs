/*
 * Sorts a sprite by the y of its bottom edge, minus 0.56 per unit of elevation, and recomputes
 * every frame, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Layer_Order_With_Elevation : MonoBehaviour {
private SpriteRenderer rend;
private float halfHeight;
public float elevation = 0.0f;
private float actualElevation = 0.0f;

	// Use this for initialization
	void Start () {
	actualElevation = elevation * -0.56f; 
	rend = GetComponent<SpriteRenderer>();
	// Bounds extents are cached once, so later size changes of the sprite are not reflected.
	halfHeight = -rend.bounds.extents.y;
	}
	
	// Update is called once per frame
	void Update () {
	actualElevation = elevation * -0.56f; 
	// For example, y = 2, half-height 0.5 and elevation 1 give (2 - 0.5 - 0.56) * -100 = -94,
	// which truncates to -94.
	GetComponent<Renderer>().sortingOrder = (int)((transform.position.y + halfHeight + actualElevation) * -100);
	}
}
