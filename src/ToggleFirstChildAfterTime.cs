/*
 * Flips the first child's active state once more than maxTime frames have passed, counting frames
 * rather than seconds. For example, maxTime 59 toggles every 60 frames. The first toggle turns the
 * child on.
 */
using UnityEngine;

public class ToggleFirstChildAfterTime : MonoBehaviour {

	private int timerNumber;
	public int maxTime;
	private bool toggleBool;

	void Update ()
	{

		timerNumber ++;

		if (timerNumber > maxTime) {

			timerNumber = 0;

			if (toggleBool) {

				toggleBool = false;
				transform.GetChild (0).gameObject.SetActive (false);

			} else {
				toggleBool = true;
				transform.GetChild (0).gameObject.SetActive (true);

			}
		}

	}
}
