/*
 * Loads build scene 1 on the first Fly or Fire press; the flag stops later presses from starting
 * the load again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_ChangeSceneOnKeyPress : MonoBehaviour {

	private bool sceneLoadStarted = false;

    void Update () {

        if (Input.GetButtonDown ("Fly") || Input.GetButtonDown ("Fire")) {
            if (!sceneLoadStarted) {
                sceneLoadStarted = true;
                SceneManager.LoadScene(1);
            }
        }
	}
}
