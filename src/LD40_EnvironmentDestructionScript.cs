/*
 * While a trigger touches any object tagged DestructibleTag, destroys that object.
 */
using UnityEngine;

public class LD40_EnvironmentDestructionScript : MonoBehaviour {

	void OnTriggerStay2D (Collider2D other) {
		if (other.gameObject.tag == "DestructibleTag")
			Destroy (other.gameObject);
	}
}
