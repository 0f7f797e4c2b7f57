/*
 * Takes hits from PlayerProjectileTag triggers and flashes the material to targetColor for 0.1
 * seconds. Once health reaches zero, the next hit spawns Blood and gibQuantity Giblets and
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthScriptNonSprite : MonoBehaviour {

	public int health = 1;
	public GameObject Giblet;
	public GameObject Blood;
	public float height = 0.5f;
	private Renderer rend;
	public int gibQuantity;
	private Color initialColor;
	public Color targetColor;
	private Vector3 bloodHeight;

	// Use this for initialization
	void Start () {
		
		rend = GetComponent<Renderer> ();
		// Reading material gives this renderer its own copy, so flashes affect only this object.
		initialColor = rend.material.color;

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "PlayerProjectileTag") {
			// With the default health of 1, the second hit kills.
			if (health > 0) {
				health -= 1;
				rend.material.color = targetColor;
				Invoke ("resetColor", 0.1f);
			} else {
				StartCoroutine ("Die");
			}
		} 
	}

	IEnumerator Die () {
		bloodHeight = new Vector3 (transform.position.x, transform.position.y + height, transform.position.z);
		Instantiate (Blood, bloodHeight, Quaternion.identity);
		for (int i = 0; i < gibQuantity; i++) {
			Instantiate (Giblet, bloodHeight, Quaternion.identity);
		}
		Destroy (gameObject);
		yield return null;
	}

	void resetColor () {
		rend.material.color = initialColor;
	}

}
