/*
 * Spawns a droplet prefab every dropletRate seconds at a random offset from this object: x between
 * -0.11 and 0.11, and y between 0.4 and 1.3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_DropletSpawner_Script : MonoBehaviour {

    private float xRandom;
    private float yRandom;
    private Vector3 dropletPosition;
	private float nextDroplet;
    public float dropletRate;
    public float initialDropletRate;

    private LD40_Player_Health playerHealth;

	public GameObject Droplet;

    private void OnEnable()
    {
        initialDropletRate = dropletRate;
    }

    // Update is called once per frame
    private void Update () {
		// nextDroplet starts at zero, so the first droplet appears on the first frame after time
		// zero.
		if (Time.time > nextDroplet) {

			nextDroplet = Time.time + dropletRate;

			xRandom = Random.Range (-.11f, .11f);
			yRandom = Random.Range (.4f, 1.3f);

			dropletPosition = new Vector3 (xRandom, yRandom, 0f);

            Instantiate (Droplet, this.transform.position + dropletPosition, Quaternion.identity);
		}


	}
}
