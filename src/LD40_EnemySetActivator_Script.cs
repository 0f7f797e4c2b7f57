/*
 * On start, switches on each enemy group whose ability flag is already set, so every collected
 * item adds its group. Groups whose flag is still unset keep their scene state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_EnemySetActivator_Script : MonoBehaviour {

	public GameObject bootSet;
	public GameObject swordSet;
	public GameObject bombSet;
    public GameObject carpetSet;

	void Start () {
		if (Mover_2D_Sidescroller.rollingJumpAcquired)
			bootSet.SetActive (true);
		if (Mover_2D_Sidescroller.swordAcquired)
			swordSet.SetActive (true);
		if (Mover_2D_Sidescroller.bombAcquired)
			bombSet.SetActive (true);
        if (Mover_2D_Sidescroller.carpetAcquired)
            carpetSet.SetActive(true);
	}
}
