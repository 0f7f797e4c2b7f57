using UnityEngine;

[ExecuteInEditMode]
public class Layer_Order_SageSpell : MonoBehaviour {
public int bump;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	GetComponent<Renderer>().sortingOrder = (int)(transform.position.z * -1 + bump);
	}
}
