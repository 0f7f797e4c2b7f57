using UnityEngine;

[ExecuteInEditMode]
public class LayerOrderStatic : MonoBehaviour {
public int bump;

	// Update is called once per frame
	void Update () {
	GetComponent<Renderer>().sortingOrder = (int)(transform.position.z * -1 + bump);
	if (Application.isPlaying) {
	Destroy (this);
	}
	}
}
