/*
 * Halves global game time while enabled and restores normal speed on disable.
 */
using UnityEngine;

public class SlowDown_On_Enable_Script : MonoBehaviour {



	void OnEnable ()
	{
		Time.timeScale = .5f;
	}

	void OnDisable ()
	{
		Time.timeScale = 1;
	}
}
