/*
 * Turns a floppy marker into a checkpoint when the player touches it. Scenes whose name contains
 * Carpet keep their spawn point in separate ORK variables from all other scenes. A touch counts
 * only when the floppy's parent is not already the saved spawn. It then recolours the old and new
 * markers, plays a sound, saves the position and refills the player's health.
 */
using UnityEngine;
using ORKFramework;
using UnityEngine.SceneManagement;

public class LD40_FloppyScript : MonoBehaviour {
    private GameObject previousFloppy;

	private ChibiCaldavel_Health myChibiCaldavelHealth;

	/// <summary>
	/// The health component is optional; without it, a checkpoint still saves the position but
	/// restores no health.
	/// </summary>
	private void Start () {
        if (GetComponent<ChibiCaldavel_Health>() != null)
            myChibiCaldavelHealth = GetComponent<ChibiCaldavel_Health>();
	}

    private void OnTriggerEnter2D(Collider2D other) {
        if (SceneManager.GetActiveScene().name.Contains("Carpet")) {
            if (other.CompareTag("LD40_FloppyTag") && ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition_CarpetLevel") != other.transform.parent.transform.position) {

                if (previousFloppy)
                    previousFloppy.GetComponentInChildren<SpriteRenderer>().color = new Color32(184, 243, 255, 255);

                LD40_AudioManagerScript.drop_SEBool = true;

                ORK.Game.Variables.Set("ORKVariable_ChibiSpawnPosition_CarpetLevel", other.transform.parent.transform.position);

                other.gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color32(255, 170, 192, 255);
                // Remembering this marker lets the next checkpoint reset its colour. The field
                // starts empty after a scene reload, so the start-up colouring in the individual
                // floppy script handles the highlight then.
                previousFloppy = other.gameObject;

                ORK.Game.Variables.Set("ORKVariable_spawnPositionHasBeenSet_CarpetLevel", true);

                if (myChibiCaldavelHealth != null) {
                    myChibiCaldavelHealth.currentHealth = myChibiCaldavelHealth.maxHealth;
                    myChibiCaldavelHealth.healthHandlerBool = true;
                    Debug.Log("healthHandlerBoolSet");
                }
            }
        }
        else {

            if (other.CompareTag("LD40_FloppyTag") && ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition") != other.transform.parent.transform.position) {

                if (previousFloppy)
                    previousFloppy.GetComponentInChildren<SpriteRenderer>().color = new Color32(184, 243, 255, 255);

                LD40_AudioManagerScript.drop_SEBool = true;

                ORK.Game.Variables.Set("ORKVariable_ChibiSpawnPosition", other.transform.parent.transform.position);

                other.gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color32(255, 170, 192, 255);
                previousFloppy = other.gameObject;

                ORK.Game.Variables.Set("ORKVariable_spawnPositionHasBeenSet", true);

                if (myChibiCaldavelHealth != null) {
                    myChibiCaldavelHealth.currentHealth = myChibiCaldavelHealth.maxHealth;
                    myChibiCaldavelHealth.healthHandlerBool = true;
                    Debug.Log("healthHandlerBoolSet");
                }
            }
        }
    }
}
