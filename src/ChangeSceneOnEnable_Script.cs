/*
 * Loads the scene with build index targetScene each time this component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeSceneOnEnable_Script : MonoBehaviour
{
	public int targetScene;
    void OnEnable()
    {
	  SceneManager.LoadScene(targetScene);
    }
}
