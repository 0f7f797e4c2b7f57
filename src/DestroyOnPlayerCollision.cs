/*
 * Destroys its own object on any collision with a Player-tagged object.
 */
using UnityEngine;

public class DestroyOnPlayerCollision : MonoBehaviour {

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.CompareTag("Player")) {
			Destroy (gameObject);
		}
	}
}
