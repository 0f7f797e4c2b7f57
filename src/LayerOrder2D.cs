/*
 * Sorts a sprite by height: a lower y gives a higher sortingOrder, so the sprite draws in front.
 */
using UnityEngine;

public class LayerOrder2D : MonoBehaviour {
private SpriteRenderer rend;
public int bump;
public bool isStatic;

	// Use this for initialization
	void Start () {
    rend = GetComponent<SpriteRenderer>();
	}

	void FixedUpdate () {
	// For example, y = -0.456 and bump 5 give 45.6 + 5 = 50.6, which truncates to 50.
	rend.sortingOrder = (int)(transform.position.y * -100 + bump);

	// A static object keeps the order from its first physics step and then removes this component.
	if (isStatic == true) {
	Destroy (this);
	}

	}
}
