/*
 * Tells the player's Mover_ChibiCaldavel whether it is touching this object. It sets
 * isStandingOnPropeller on collision enter with the "Player" tag and clears it on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiPropellerScript : MonoBehaviour {

	private Mover_ChibiCaldavel myChibiCaldavelMover;

	// Use this for initialization
	void Start () {
		myChibiCaldavelMover = GameObject.FindWithTag("Player").GetComponent<Mover_ChibiCaldavel>();
	}

	void OnCollisionEnter2D(Collision2D other) {
		if(other.gameObject.CompareTag("Player")) {
			myChibiCaldavelMover.isStandingOnPropeller = true;
		}
	}

	void OnCollisionExit2D(Collision2D other) {
		if(other.gameObject.CompareTag("Player")) {
			myChibiCaldavelMover.isStandingOnPropeller = false;
		}
	}

}
