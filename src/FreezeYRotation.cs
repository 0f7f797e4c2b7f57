using UnityEngine;

public class FreezeYRotation : MonoBehaviour {

	float initialY;

	// Use this for initialization
	void Start () {
		initialY = transform.rotation.y;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.rotation = Quaternion.Euler(transform.rotation.x, initialY, transform.rotation.z);
	}
}
