/*
 * On start, stores the active scene's name in the ORK game variables AfterlifeTargetScene and
 * Afterlife_WarpPoolTarget for later reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;
using ORKFramework.Behaviours;

public class AfterlifeTargetSceneSetterScript : MonoBehaviour {

	string targetScene;

	void Start () {
		targetScene = SceneManager.GetActiveScene().name;

		ORK.Game.Variables.Set ("AfterlifeTargetScene", targetScene);
		ORK.Game.Variables.Set ("Afterlife_WarpPoolTarget", targetScene);
	}
}
