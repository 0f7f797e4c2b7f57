/*
 * Collects pickups by the name of the object touched. The carpet sets the carpet flag and restarts
 * the scene after a fade, and each potion sets its own flag. The flags are static, so they outlive
 * the reload; on start, the health and pickup-removal scripts read them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_ItemCollectionScript : MonoBehaviour {
    public static bool potion1Acquired = false;
    public static bool potion2Acquired = false;
    public static bool potion3Acquired = false;
    public static bool potion4Acquired = false;


    public GameObject myItemFader;

    void OnTriggerEnter2D (Collider2D other) {
        // The name checks use Contains, so instantiated copies with a suffix on their names still
        // match.
        if (other.gameObject.name.Contains("LD40_CarpetSpin_Prefab")) {

            LD40_AudioManagerScript.collection_SEBool = true;

            Mover_2D_Sidescroller.carpetAcquired = true;
            Destroy(other.gameObject);

            KillPlayer();
		}

        if (other.gameObject.name.Contains("LD40_Potion1")) {

            LD40_AudioManagerScript.collection_SEBool = true;

            potion1Acquired = true;
            Destroy(other.gameObject);
        }

        if (other.gameObject.name.Contains("LD40_Potion2")) {

            LD40_AudioManagerScript.collection_SEBool = true;

            potion2Acquired = true;
            Destroy(other.gameObject);
        }

        if (other.gameObject.name.Contains("LD40_Potion3")) {

            LD40_AudioManagerScript.collection_SEBool = true;

            potion3Acquired = true;
            Destroy(other.gameObject);
        }

        if (other.gameObject.name.Contains("LD40_Potion4")) {

            LD40_AudioManagerScript.collection_SEBool = true;

            potion4Acquired = true;
            Destroy(other.gameObject);
        }
    }

    void KillPlayer() {
        myItemFader.SetActive(true);
        myItemFader.GetComponent<Animator>().Play("LD40_ItemFadeOut_Clip", -1, 0f);
        // The one-second delay lets the fade clip play before the scene reloads.
        Invoke("ReloadScene", 1f);
    }

    public void ReloadScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
