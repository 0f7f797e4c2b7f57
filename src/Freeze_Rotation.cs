/*
 * Resets world rotation to identity every LateUpdate, so the object stays upright however its
 * parent turns.
 */
using UnityEngine;

public class Freeze_Rotation : MonoBehaviour {

	void LateUpdate () {
        transform.rotation = Quaternion.identity;
	}

}
