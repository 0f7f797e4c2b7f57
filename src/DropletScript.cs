/*
 * Flings a droplet with a random velocity, splashes and removes it when it touches an Untagged
 * collider, and otherwise removes it after 5 seconds.
 */
using UnityEngine;

public class DropletScript : MonoBehaviour {

	public GameObject Splash;
	private Vector3 randomForce;
	private Animator anim;
	private float randomY; 

	void Start () {
		anim = GetComponent<Animator> ();
		randomY = Random.Range (0f, 4f);
		randomForce = new Vector3 (Random.Range (-0.5f, 0.5f), randomY, Random.Range (-0.5f, 0.5f));
		GetComponent<Rigidbody> ().AddForce (randomForce, ForceMode.VelocityChange);
		// The clip plays only for stronger upward launches; a randomY of 0.6 skips it.
		if (randomY >= 1) {
			anim.Play ("DropletClip", 0, 0);
		}
		Invoke ("DestroySelf", 5f);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Untagged") {
			Instantiate (Splash, transform.position + new Vector3 (0, 0.2f, 0), Quaternion.Euler (90, 0, 0));
			Destroy (gameObject);
		}
	}

	void DestroySelf () {
		Destroy (gameObject);
	}
}
