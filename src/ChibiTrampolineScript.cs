/*
 * Launches the player when they enter this trigger. The root animator plays the bounce, and 0.1 s
 * later the player's mover gets isLaunchedByTrampoline.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class ChibiTrampolineScript : MonoBehaviour {

	private float launchCooldownDuration = .5f;
	private float nextLaunch;

	private bool resting;

	private Animator anim;
	// Use this for initialization
	void Start () {
		moverReference = GameObject.Find ("ChibiCaldavel_Prefab").GetComponent<Mover_ChibiCaldavel>();
		anim = transform.root.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private Mover_ChibiCaldavel moverReference;

	void ActivateLaunch() {
		moverReference.isLaunchedByTrampoline = true;
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {

			// A half-second cooldown stops repeated entries from retriggering; nextLaunch starts
			// at zero, so the first entry can launch.
			if(Time.time > nextLaunch) {
				anim.SetFloat("ModeNumber", 1);
				anim.Play("New State", -1, 0f);
				nextLaunch = Time.time + launchCooldownDuration;
				Invoke("ActivateLaunch", .1f);
			}

		}
	}
}
