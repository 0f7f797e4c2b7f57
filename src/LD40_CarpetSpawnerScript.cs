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
                lastCarpet.transform.DetachChildren();

                GameObject temp = (GameObject)Instantiate(myFadingCarpet, lastCarpet.transform.position, Quaternion.identity);
                Destroy(temp, 1f);

                Destroy(lastCarpet);
                Moving_Platform_2D_Script.inside2D = false;
            }
            if (Mover_2D_Sidescroller.facingRight)
                xOffset = initialXOffset;
            else
                xOffset = -initialXOffset;
            nextFire = Time.time + fireRate;
			GameObject temporaryCarpetHandler = (GameObject)Instantiate (carpetPrefab, new Vector3(transform.position.x + xOffset, transform.position.y + .5f, 0.0f), Quaternion.identity);
            lastCarpet = temporaryCarpetHandler.gameObject;
		}
	}
}
