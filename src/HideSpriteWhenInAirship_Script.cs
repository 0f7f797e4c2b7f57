/*
 * On enable, hides this object's sprite if the active scene is named AirshipScene; nothing here
 * shows it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HideSpriteWhenInAirship_Script : MonoBehaviour
{
	void OnEnable () {
		if(SceneManager.GetActiveScene().name == "AirshipScene"){
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}

}
