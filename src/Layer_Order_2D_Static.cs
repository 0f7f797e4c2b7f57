/*
 * Sets sortingOrder once at start to (int)(y * -100 + bump), so lower objects draw in front.
 */
using UnityEngine;

public class Layer_Order_2D_Static : MonoBehaviour {
public int bump;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingOrder = (int)(transform.position.y * -100 + bump);
	}
}
