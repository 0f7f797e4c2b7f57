/*
 * Each time it is enabled, checks the active scene name for Battle. In battle it disables the
 * child camera and freezes the rigidbody on every axis; elsewhere it locks rotation only. Gravity
 * stays on only outside battle scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FreezeRB_InBattle : MonoBehaviour {

	void OnEnable(){
		string sceneName = SceneManager.GetActiveScene().name;

		if (sceneName.Contains("Battle")){
			GetComponentInChildren<Camera>().enabled = false;

			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
			RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ |
			RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
			RigidbodyConstraints.FreezeRotationZ;
			GetComponent<Rigidbody>().useGravity = false;
		}
		else {
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		}

		GetComponent<Rigidbody>().useGravity = !sceneName.Contains("Battle");
	}
}
