/*
 * Activates one of three sprite objects at random on each enable. Random.Range(1, 4) excludes 4,
 * so the result is 1, 2 or 3.
 */
using UnityEngine;

public class FullerMinion_SpriteChooserScript : MonoBehaviour {

	public GameObject spriteObjectA;
	public GameObject spriteObjectB;
	public GameObject spriteObjectC;

	int myRandomInt;

	void OnEnable(){
		myRandomInt = Random.Range (1, 4);

		if (myRandomInt == 1) {
			spriteObjectA.SetActive (true);
		} else if (myRandomInt == 2) {
			spriteObjectB.SetActive (true);
		} else if (myRandomInt == 3) {
			spriteObjectC.SetActive (true);
		}
	}		
}
