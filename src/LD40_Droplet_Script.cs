/*
 * A droplet lives at most two seconds. When it touches anything whose name contains Ground or
 * Tile, it spawns a splash 0.1 below itself, tinted to the droplet's colour, and removes itself.
 */
using UnityEngine;

public class LD40_Droplet_Script : MonoBehaviour {

    public GameObject Splash;

	private Animator anim;

	private void Start () {
		anim = GetComponent<Animator> ();

		Destroy (gameObject, 2f);
	}

	private void OnTriggerEnter2D (Collider2D other) {
        if (other.name.Contains("Ground") || other.name.Contains("Tile")) {
            GameObject temporaryDropHandler = Instantiate (Splash, this.transform.position - new Vector3 (0, .1f, 0), Quaternion.identity);
            temporaryDropHandler.GetComponent<SpriteRenderer>().color = this.GetComponent<SpriteRenderer>().color;
            Destroy(gameObject);
        }
	}
}
