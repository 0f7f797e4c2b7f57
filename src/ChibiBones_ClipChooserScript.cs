using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiBones_ClipChooserScript : MonoBehaviour {

	private Animator anim;
	private Rigidbody2D rb;

	public float myClipNumber; //Changes the clip in the parent; needs to be a float for the animator argument
	private Vector2 randomForce;
	public float animationStartTime; //How long to wait before beginning the clip; uses randomForce to create momentum before transition

	void Start() {

		anim = GetComponent<Animator> ();
		anim.SetFloat ("AnimNumber", myClipNumber);
		anim.speed = 0f; //Will keep movement going once the speed is uncapped
		rb = GetComponent<Rigidbody2D>();

		randomForce = new Vector2(Random.Range (-2f, 2f), Random.Range (1f, 3f));

		Invoke("startAnimation", animationStartTime);

	}

	void startAnimation() {
		anim.speed = 1f;
		rb.constraints = RigidbodyConstraints2D.None;
		rb.AddForce (randomForce, ForceMode2D.Impulse);
	}

}
