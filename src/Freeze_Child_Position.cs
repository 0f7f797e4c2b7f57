/*
 * Records the local position at Start and puts it back every LateUpdate, which undoes any movement
 * made earlier in the frame.
 */
using UnityEngine;

public class Freeze_Child_Position : MonoBehaviour
{
    Vector3 initialPosition;

	void Start() {
		initialPosition = transform.localPosition;
	}

	void LateUpdate () {
        transform.localPosition = initialPosition;
	}

}
