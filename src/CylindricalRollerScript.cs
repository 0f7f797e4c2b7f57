/*
 * Raises the body's angular speed cap to 50 so it can spin faster.
 */
using UnityEngine;

public class CylindricalRollerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody> ().maxAngularVelocity = 50;
	}
	
}
