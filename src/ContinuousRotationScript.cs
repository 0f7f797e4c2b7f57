/*
 * Orbits this object around the world origin's up axis, turning angle degrees every time seconds.
 */
using UnityEngine;

public class ContinuousRotationScript : MonoBehaviour {

	public float time = 10.0f;
	public float angle = 360.0f;
	Vector3 axis = Vector3.up;

	void FixedUpdate () {
		
		transform.RotateAround (Vector3.zero, axis, angle * Time.deltaTime / time);

	}
}
