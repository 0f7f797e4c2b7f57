/*
 * On start, clears the hurt flag and moves this object to the saved checkpoint if one is set.
 * Carpet scenes use their own ORK variables; without a saved checkpoint, the object keeps its
 * scene position.
 */
using UnityEngine;
using ORKFramework;
using UnityEngine.SceneManagement;

public class LD40_RespawnEvents_Script : MonoBehaviour {

	private void Start () {

        ChibiCaldavel_Health.chibiHurtBool = false;

        if (SceneManager.GetActiveScene().name.Contains("Carpet")) {

            if (ORK.Game.Variables.Check("ORKVariable_spawnPositionHasBeenSet_CarpetLevel", true)) {
                transform.position = ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition_CarpetLevel");
            }
        }
        else
        {
            if (ORK.Game.Variables.Check("ORKVariable_spawnPositionHasBeenSet", true))
            {
                transform.position = ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition");
            }
        }
    }
}
