/*
 * Drives the sage booth's animator through ModeNumber values as the player enters and leaves its
 * trigger. Entering starts particles and, once the current clip has finished in mode 1 or 5, moves
 * to mode 2; leaving stops particles and, once the clip has finished in mode 2 or 3, moves to mode
 * 5. When boothActivationBool is set from outside, a one-time sequence clears the ORK
 * spawn-position flag, switches to mode 6, and hides and freezes the chibi player while its zoom
 * clip plays.
 */
using UnityEngine;

public class Chibi_BoothSage_Script : MonoBehaviour {
	Animator anim;
	bool exited;
	bool entered;
	bool particleBool;
	public ParticleSystem myParticleSystem;
	public bool boothActivationBool;

	public GameObject myChibiCaldavel;
	public GameObject myBeachRoot;

	bool boothSequenceHasBegun;

	int currentMode = 1;


	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		myParticleSystem = GetComponentInChildren<ParticleSystem> ();
	}

	// Update is called once per frame
	void Update () {

		// The single & evaluates both sides; boothSequenceHasBegun limits the sequence to one run.
		if (boothActivationBool == true & boothSequenceHasBegun == false) {

			// Carpet scenes keep their own spawn flag, so only the matching variable is cleared.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name.Contains ("Carpet")) {
				ORKFramework.ORK.Game.Variables.Set ("ORKVariable_spawnPositionHasBeenSet_CarpetLevel", false);
			} else {
				ORKFramework.ORK.Game.Variables.Set ("ORKVariable_spawnPositionHasBeenSet", false);
			}
	

			boothSequenceHasBegun = true;
			myParticleSystem.Stop ();
			currentMode = 6;
			anim.SetFloat ("ModeNumber", currentMode);
			// Restarts the state from time 0 after the ModeNumber change.
			anim.Play ("New State", -1, 0f);
			myChibiCaldavel.GetComponentInChildren<SpriteRenderer> ().enabled = false;
			myChibiCaldavel.GetComponentInChildren<ChibiCaldavel_Health> ().enabled = false;
			myChibiCaldavel.GetComponentInChildren<Mover_ChibiCaldavel> ().enabled = false;
			myChibiCaldavel.GetComponent<Rigidbody2D> ().simulated = false;
			myChibiCaldavel.GetComponent<Animator> ().Play ("ChibiCaldavel_Clip_BoothZoom_BeachSage", -1, 0f);
			// Reparents the chibi player to this booth's root object.
			myChibiCaldavel.transform.SetParent (transform.root);
		

		}


		if (exited == true) {
			if (currentMode == 2 || currentMode == 3) {
				// normalizedTime above 1 means the current state has played through once, and the
				// mode only changes outside a transition.
				if (anim.GetCurrentAnimatorStateInfo (0).normalizedTime > 1f && !anim.IsInTransition (0)) 
				{
					exited = false;
					currentMode = 5;
					anim.SetFloat ("ModeNumber", currentMode);
					anim.Play ("New State", -1, 0f);
				}
			}
		}

		if (entered == true) {
			// Mode 6 from activation is in neither list, so after activation entering and leaving
			// no longer change the mode.
			if (currentMode == 1 || currentMode == 5) {
				if (anim.GetCurrentAnimatorStateInfo (0).normalizedTime > 1f && !anim.IsInTransition (0)) 
				{
					entered = false;
					currentMode = 2;
					anim.SetFloat ("ModeNumber", currentMode);
					anim.Play ("New State", -1, 0f);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "Player") {
			// Particles start only on a fresh entry, not on repeated enter events.
			if (entered == false) {
				myParticleSystem.Play ();
			}

			Debug.Log ("entered");
			entered = true;
			exited = false;
		}
	}

	void OnTriggerExit2D(Collider2D other) {

		if (other.gameObject.tag == "Player") {
			if (exited == false) {
				myParticleSystem.Stop ();
			}
			Debug.Log ("exited");
			exited = true;
			entered = false;
		}
	}


}
