/*
 * Single-use pressure button: the player's first trigger entry plays the press animation, raises a
 * sound flag and marks the mover as launched. One second later it enables a chosen component,
 * disables a collider and removes this script.
 */
using UnityEngine;

public class AprilButton_2D_Behavior : MonoBehaviour
{
	public MonoBehaviour componentToActivate;
	public Collider2D colliderToDeactive;
	private Mover_ChibiCaldavel moverReference;
	public Animator anim;
	private bool triggered;

	// Use this for initialization
	void Start ()
	{
		moverReference = GameObject.Find ("ChibiCaldavel_Prefab").GetComponent<Mover_ChibiCaldavel> ();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("Player") && triggered == false) {
			triggered = true;
			Invoke ("DelayedAction", 1.00f);
			anim.Play ("AprilButton_2D_Depressing", -1, 0f);
			LD40_AudioManagerScript.button_SEBool = true;
			moverReference.isLaunchedByButton = true;
		}
	}

	void DelayedAction ()
	{
		componentToActivate.enabled = true;
		colliderToDeactive.enabled = false;
		Destroy (this);	
	}
}
