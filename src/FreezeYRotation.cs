using UnityEngine;

public class FreezeYRotation : MonoBehaviour {

	float initialY;

	// Use this for initialization
	void Start () {
		initialY = transform.eulerAngles.y;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.rotation = Quaternion.Euler(transform.eulerAngles.x, initialY, transform.eulerAngles.z);
	}
}
