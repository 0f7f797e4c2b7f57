/*
 * Places a carpet half a unit above and one unit beside the player, on the side the player faces,
 * when the carpet button is pressed and fireRate has passed. Each press first swaps the previous
 * carpet for a fading copy that lasts one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_CarpetSpawnerScript : MonoBehaviour {
	public GameObject myFadingCarpet;

    private GameObject lastCarpet;

    public float fireRate = 0.5f;
    private float nextFire = 0.0f;
    private float xOffset = 1.0f;

	public GameObject carpetPrefab;

    private float initialXOffset;

	private void Start () {
        initialXOffset = xOffset;
	}

    private void Update () {
        if (Input.GetButtonDown("CarpetButton") && Time.time > nextFire) {

            LD40_AudioManagerScript.carpet_SEBool = true;

            if (lastCarpet) {
                // Unparenting the children first means destroying the old carpet does not destroy
                // whatever is attached to it.
                lastCarpet.transform.DetachChildren();

                GameObject fadingCarpet = Instantiate(myFadingCarpet, lastCarpet.transform.position, Quaternion.identity);
                Destroy(fadingCarpet, 1f);

                Destroy(lastCarpet);
                Moving_Platform_2D_Script.inside2D = false;
            }
            if (Mover_2D_Sidescroller.facingRight)
                xOffset = initialXOffset;
            else
                xOffset = -initialXOffset;
            nextFire = Time.time + fireRate;
			lastCarpet = Instantiate (carpetPrefab, new Vector3(transform.position.x + xOffset, transform.position.y + .5f, 0.0f), Quaternion.identity);
		}
	}
}
