using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class Clamp_XY_Position : MonoBehaviour {

	private Vector3 changedPosition;
	public float xClamp;
	public float yClamp;

	private bool changeTrigger;
	// Use this for initialization
	void Start () {

		//Check x clamp
		if(transform.position.x < xClamp) {
			changedPosition = new Vector3 (xClamp, transform.position.y, transform.position.z);
			changeTrigger = true;
		}

		//Check y clamp
		if(transform.position.y > yClamp) {
			changedPosition = new Vector3 (Mathf.Max (transform.position.x, xClamp), yClamp, transform.position.z);
			changeTrigger = true;
		}

		//Change transform to position
		if(changeTrigger) {
			transform.position = changedPosition;
		}

	}
	
	// Update is called once per frame
	void Update () {
		//Check x clamp
		if(transform.position.x < xClamp) {
			changedPosition = new Vector3 (xClamp, transform.position.y, transform.position.z);
			changeTrigger = true;
		}

		//Check y clamp
		if(transform.position.y > yClamp) {
			changedPosition = new Vector3 (Mathf.Max (transform.position.x, xClamp), yClamp, transform.position.z);
			changeTrigger = true;
		}

		//Change transform to position
		if(changeTrigger) {
			transform.position = changedPosition;
			changeTrigger = false;
		}
	}
}
