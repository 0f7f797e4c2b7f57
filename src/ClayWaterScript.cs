/*
 * Cycles the waters objects every repeatRate seconds, hiding the current one, showing the next,
 * and wrapping to index 0; the index persists when re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClayWaterScript : MonoBehaviour {

	public GameObject[] waters;
	private int currentWater;

	public float repeatRate;

	void OnEnable() {
		InvokeRepeating ("NextWater", 0, repeatRate);
	}

	void NextWater() {
		waters [currentWater].SetActive (false);

		currentWater += 1;

		if(currentWater == waters.Length) {
			currentWater = 0;
		}

		waters [currentWater].SetActive (true);
	}

	void OnDisable() {
		CancelInvoke ();
	}

}
