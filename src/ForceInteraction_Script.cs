using UnityEngine;
using ORKFramework;
using ORKFramework.Behaviours;

public class ForceInteraction_Script : MonoBehaviour {

	// this extra healer script is necessary since otherwise the ork heal interaction would heal overworld AND battle party

	bool inTrigger;

	public bool mazeExclamationBool;

	Transform myPlayer;

	// Update is called once per frame
	void Update () {
		if(LanvaNex.GetButtonDown("Accept")){
			if(inTrigger){
				GetComponent<EventInteraction> ().StartEvent (this.gameObject);
			}
		}
	}

	// if 2D trigger, use this...
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag ("Player")) {
			inTrigger = true;

			// in maze, show exclamation point
			myPlayer = other.transform;
			if (mazeExclamationBool && myPlayer.Find("InteractionExclamationPoint_Sprite")){
				myPlayer.Find ("InteractionExclamationPoint_Sprite").gameObject.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	// if 2D trigger, use this...
	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.CompareTag ("Player")) {
			inTrigger = false;

			// in maze, hide exclamation point
			myPlayer = other.transform;
			if (mazeExclamationBool && myPlayer.Find("InteractionExclamationPoint_Sprite")){
				myPlayer.Find ("InteractionExclamationPoint_Sprite").gameObject.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}

	// else, do this for 3D...
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			inTrigger = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			inTrigger = false;
		}
	}
}
