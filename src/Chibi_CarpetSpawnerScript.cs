/*
 * Spawns a carpet under the player when they enter this trigger, at most once every fireRate
 * seconds. Any earlier carpet is replaced: a fading copy appears at its spot for one second, the
 * old carpet is destroyed, and the static Moving_Platform_2D_Script.inside2D flag is cleared.
 */
using UnityEngine;

public class Chibi_CarpetSpawnerScript : MonoBehaviour {

	public GameObject myFadingCarpet;
	GameObject lastCarpet;

	private float nextFire; 

	public GameObject carpetPrefab;
	public float fireRate = 6f;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}




	void OnTriggerEnter2D(Collider2D col) {


		if (col.CompareTag ("Player") && Time.time > nextFire) 
		{
			LD40_AudioManagerScript.carpet_SEBool = true;
			if (lastCarpet) {

				// Detaching first keeps anything parented to the old carpet from being destroyed
				// with it.
				lastCarpet.transform.DetachChildren();

				GameObject fadingCarpet = Instantiate (myFadingCarpet, lastCarpet.transform.position, Quaternion.identity);

				Destroy (fadingCarpet, 1f);
				Destroy (lastCarpet);

				Moving_Platform_2D_Script.inside2D = false;
			}


			// The carpet appears .2 below the player, at z 0.
			lastCarpet = Instantiate (carpetPrefab,new Vector3 (col.gameObject.transform.position.x, col.gameObject.transform.position.y - .2f, 0), Quaternion.identity);


			// Entering at time 10 with the default rate blocks new carpets until time 16.
			nextFire = Time.time + fireRate;
		}
	}
}
