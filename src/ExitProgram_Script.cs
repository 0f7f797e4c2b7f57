/*
 * Quits the application as soon as this component's Start runs.
 */
using UnityEngine;

public class ExitProgram_Script : MonoBehaviour {
	void Start() {
		Application.Quit();
	}
}
