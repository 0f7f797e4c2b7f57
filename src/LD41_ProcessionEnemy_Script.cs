/*
 * Sets this object's local rotation to (0, 90, 90) once, when it starts.
 */
using UnityEngine;

public class LD41_ProcessionEnemy_Script : MonoBehaviour {

	void Start () {
	gameObject.transform.localEulerAngles = new Vector3(0.0f,90.0f,90.0f);
	}
}
