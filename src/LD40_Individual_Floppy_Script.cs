/*
 * On start, tints this marker as the active checkpoint when its position equals the saved spawn.
 * It uses the Carpet-level variable in scenes named with Carpet and the shared variable elsewhere.
 */
using UnityEngine;
using ORKFramework;
using UnityEngine.SceneManagement;

public class LD40_Individual_Floppy_Script : MonoBehaviour {

	private void Start () {
        if (SceneManager.GetActiveScene().name.Contains("Carpet")) {
            if (ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition_CarpetLevel") == transform.position)
                GetComponentInChildren<SpriteRenderer>().color = new Color32(255, 170, 192, 255);
        }
        else
        {
            if (ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition") == transform.position)
                GetComponentInChildren<SpriteRenderer>().color = new Color32(255, 170, 192, 255);
        }
	}
	
}
