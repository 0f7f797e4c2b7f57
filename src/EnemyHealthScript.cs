/*
 * Counts down health for each trigger hit from a PlayerProjectileTag object while not
 * invulnerable, flashing the sprite yellow for 0.1 seconds. When health is spent it spawns Blood
 * plus gibQuantity Giblets at height above the pivot and destroys itself. dieImmediately skips all
 * of this and dies at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealthScript : MonoBehaviour {

	public int health = 20;
	public GameObject Giblet;
	public GameObject Blood;
	public float height = 0.5f;
	private SpriteRenderer spRend;
	public int gibQuantity;
	public bool dieImmediately;
	private Color initialColor;
	public bool useCustomInitialColor;
	public Color CustomInitialColor;
	private Vector3 bloodHeight;
	public bool invulnerable;
	// Use this for initialization
	void Start () {
		
		if (dieImmediately) {
			// The int overload excludes the maximum, so this gives 4 to 11 gibs.
			gibQuantity = Random.Range (4, 12);
			StartCoroutine ("Die");
		} else {
			spRend = GetComponentInChildren<SpriteRenderer> ();
			if (useCustomInitialColor) {
				// The custom colour becomes the colour restored after each flash.
				initialColor = CustomInitialColor;
			} else {
				initialColor = spRend.color;
			}
		}

	}

	void OnTriggerEnter (Collider other) {
		if (dieImmediately == false) {
			// Unity still sends trigger messages to disabled components, so this skips them.
			if (enabled == false) {
				return;
			}
			if (other.gameObject.tag == "PlayerProjectileTag" && invulnerable == false) {
				// Only a hit at zero health kills, so 20 health takes 21 hits.
				if (health > 0) {
					health -= 1;
					if (spRend) {
						spRend.color = new Color32 (255, 255, 00, 255);
					}
					Invoke ("resetColor", 0.1f);
				} else {
					StartCoroutine ("Die");
				}
			} 
		}
	}

	IEnumerator Die () {
		bloodHeight = new Vector3 (transform.position.x, transform.position.y + height, transform.position.z);
		Instantiate (Blood, bloodHeight, Quaternion.identity);
		for (int i = 0; i < gibQuantity; i++) {
			Instantiate (Giblet, bloodHeight, Quaternion.identity);
		}
		// Destroy takes effect at the end of the frame, after all spawns above.
		Destroy (gameObject);
		yield return null;
	}

	void resetColor () {
		if (spRend) {
			spRend.color = initialColor;
		}
	}

}
