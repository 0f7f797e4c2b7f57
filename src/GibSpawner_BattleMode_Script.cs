/*
 * On Start, spawns one Blood and gibQuantity Giblets at height above this object, all unrotated.
 * The coroutine yields only after every spawn, so they all appear in the same frame. A gibQuantity
 * of zero or below spawns only the blood.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GibSpawner_BattleMode_Script : MonoBehaviour {
	public GameObject Giblet;
	public GameObject Blood;
	public int gibQuantity;
	public float height = 0.5f;
	Vector3 bloodHeight;

	void Start() {
		StartCoroutine("Die");
	}

	IEnumerator Die() {
		bloodHeight = new Vector3(this.transform.position.x, this.transform.position.y + height, this.transform.position.z);
		Instantiate(Blood, bloodHeight, Quaternion.identity);
		for (int i = 0; i < gibQuantity; i += 1) {
			Instantiate(Giblet, bloodHeight, Quaternion.identity);
		} yield return null;
	}
}
