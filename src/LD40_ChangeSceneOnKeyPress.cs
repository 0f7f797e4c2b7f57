using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_ChangeSceneOnKeyPress : MonoBehaviour {

	private bool myBool = false;

    void Update () {

        if (Input.GetButtonDown ("Fly") || Input.GetButtonDown ("Fire")) {
            if (!myBool) {
                myBool = true;
                SceneManager.LoadScene(1);
            }
        }
	}
}
