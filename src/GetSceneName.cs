/*
 * Stores the active scene name in the ORK variable SceneNameForDisplay each time it is enabled,
 * then disables itself so the next enable repeats this.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;

public class GetSceneName : MonoBehaviour {
	private void OnEnable() {
		Scene scene = SceneManager.GetActiveScene();
		ORK.Game.Variables.Set("SceneNameForDisplay", scene.name);
		this.enabled = false;
	}
}
