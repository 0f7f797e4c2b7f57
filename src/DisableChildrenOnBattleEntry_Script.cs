/*
 * In the active scene named "Battle Scene", deactivates every object listed in childs once at
 * start; in other scenes it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisableChildrenOnBattleEntry_Script : MonoBehaviour {

	public GameObject[] childs;

	// Use this for initialization
	void Start () {
		CheckForBattleScene ();
	}
	
	void CheckForBattleScene () {
		string curSceneName = SceneManager.GetActiveScene ().name;

		if (curSceneName == "Battle Scene"){
			foreach (GameObject child in childs) {
				child.SetActive (false);
			}
		}



	}
}
