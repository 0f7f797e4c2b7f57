using UnityEngine;

[ExecuteInEditMode]
public class Layer_Order : MonoBehaviour {
public bool isStatic;
public int bump;

	// Use this for initialization
	void Start () {
		if (isStatic == true && Application.isPlaying) {
		GetComponent<Renderer>().sortingOrder = (int)(transform.position.z * -10 + bump);
		Destroy(this);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	GetComponent<Renderer>().sortingOrder = (int)(transform.position.z * -10 + bump);
	}

}
