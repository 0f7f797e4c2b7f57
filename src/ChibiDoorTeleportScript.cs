/*
 * Teleports the player when they stand in this trigger and press up. A fade clip plays on the
 * child animator, and one second later myChibiCaldavel is moved to destination.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiDoorTeleportScript : MonoBehaviour {

	private bool playerInPosition;
	private bool currentlyTeleporting;
	public Vector3 destination;
	public GameObject myChibiCaldavel;

	private Animator anim;
	private int yRaw;

	// Use this for initialization
	void Start () {
		anim = GetComponentInChildren<Animator>();
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.CompareTag("Player")) {
			playerInPosition = true;
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		if(col.gameObject.CompareTag("Player")) {
			playerInPosition = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		yRaw = LanvaNex.GetAxisInt ("VerticalAxis");
		// currentlyTeleporting blocks new starts during the one-second delay, so holding up does
		// not restart the fade every frame.
		if(yRaw == 1 & !currentlyTeleporting && playerInPosition) {
			BeginTeleport();
		}
	}

	void BeginTeleport() {
		currentlyTeleporting = true;
		anim.Play ("ChibiDoorFadeClip", -1, 0f);

		Invoke ("Teleport", 1f);
	}

	void Teleport() {
		myChibiCaldavel.transform.position = destination;
		currentlyTeleporting = false;
	}

}
