/*
 * Starts this object's ItemCollector event when Accept is pressed while a Player-tagged collider
 * is inside this 3D trigger.
 */
using UnityEngine;
using ORKFramework;
using ORKFramework.Behaviours;

public class Force_ItemCollector_Script : MonoBehaviour {

	bool inTrigger;

	// Update is called once per frame
	void Update () {
		if(LanvaNex.GetButtonDown("Accept")){
			if(inTrigger){
				GetComponent<ItemCollector> ().StartEvent (this.gameObject);
			}
		}
	}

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
