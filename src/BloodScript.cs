/*
 * Destroys its own object one second after Start runs.
 */
using UnityEngine;

public class BloodScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Destroy(gameObject, 1);

    }
}
