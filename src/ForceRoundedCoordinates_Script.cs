using UnityEngine;

public class ForceRoundedCoordinates_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position =  new Vector3 (Mathf.Round(transform.position.x * 100f) / 100f, 
			Mathf.Round(transform.position.y * 100f) / 100f, transform.position.z);


	}
}
