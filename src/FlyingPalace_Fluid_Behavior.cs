/*
 * Sinks a platform along Y while a Player-tagged collider is inside its trigger, and raises it
 * again after the collider leaves.
 */
using UnityEngine;

public class FlyingPalace_Fluid_Behavior : MonoBehaviour {

	float initialY;
	bool sinkingBool;

	public float maxSinkage;
	public float sinkRate;

	bool riseDelayBool;

	// Use this for initialization
	void Start () {
		initialY = transform.position.y;
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("Player")){
			sinkingBool = true;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.CompareTag("Player")){
			sinkingBool = false;
		}
	}

	void FixedUpdate () {
		
		if (sinkingBool) {
			if (transform.position.y > initialY - maxSinkage) {
				// Movement is a fixed step per physics tick, and the limit is checked before each
				// step, so the last step can end up to sinkRate past the limit.
				transform.position = new Vector3 (transform.position.x,
					transform.position.y - sinkRate,
					transform.position.z);
			}
		} 

		if (!sinkingBool) {
			if (transform.position.y < initialY) {
				// Rising is five times faster than sinking and can overshoot initialY by up to one
				// step.
				transform.position = new Vector3 (transform.position.x,
					transform.position.y + (sinkRate * 5),
					transform.position.z);
			}			
		}		
	}
}
