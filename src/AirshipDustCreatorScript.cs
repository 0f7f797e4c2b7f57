/*
 * Enables this particle system's emission while an object tagged myTag stays inside its trigger
 * and Jump or Slap is held. Emission stops when the buttons are released or the object leaves.
 */
using UnityEngine;

public class AirshipDustCreatorScript : MonoBehaviour {

	ParticleSystem.EmissionModule emitter;

	public string myTag;

	public bool disableOnUp;

	void Start () {
		emitter = GetComponent<ParticleSystem> ().emission;
	}

	void Update () {
		
	}

	void OnTriggerStay(Collider other) {

		if (other.gameObject.CompareTag (myTag)) {

			if(LanvaNex.GetButton("Jump") || LanvaNex.GetButton("Slap")){

				// With disableOnUp set, holding Up leaves the emitter as it already was.
				if(disableOnUp == true && LanvaNex.GetButton("Up")){

				}
				else{
					emitter.enabled = true;
				}
			}
			else{
				emitter.enabled = false;
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.CompareTag (myTag)) {
			emitter.enabled = false;
		}
	}
}
