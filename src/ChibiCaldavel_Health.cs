/*
 * Tracks the player's health, shows it as a row of HUD sprites, and takes damage from 2D trigger
 * and collision contacts. Enemy contacts call Hurt at most once per wound interval. Lava and
 * BombTag contacts first force health to -1, so the same Hurt call kills outright. Hurt either
 * flashes the sprite through a timed chain of Invoke calls or, once health runs out, stops
 * movement, plays the death animation, fades out after 2 seconds and reloads the active scene
 * after 5. Very-easy difficulty, read from an ORK game variable, skips the health decrement and
 * spares hazards whose name contains Spike.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using ORKFramework;

public class ChibiCaldavel_Health : MonoBehaviour
{
	public GameObject[] healthPointObjects;
	public GameObject myFader;
	public bool invincible;
	bool deadBool;
	float nextWound;
	Color initialColor;
	public Color hurtColor;
	public int maxHealth;
	public SpriteRenderer spRend;
	Animator anim; 
	public int currentHealth;
	public static bool chibiHurtBool;
	public ParticleSystem chargedShotSystem;
	public bool healthHandlerBool;
	float woundRate = 1.6f;
	Mover_ChibiCaldavel myMover;

	/// <summary>
	/// Shows one HUD sprite per remaining point: index i is visible while currentHealth &gt; i.
	/// With maxHealth 3 and currentHealth 2, entries 0 and 1 show and entry 2 hides.
	/// healthPointObjects must hold at least maxHealth entries.
	/// </summary>
	void healthHUDHandler ()
	{
		for (int healthPoint = 0; healthPoint < maxHealth; healthPoint++) {
			if (currentHealth > healthPoint) {
				healthPointObjects [healthPoint].GetComponent<SpriteRenderer> ().enabled = true;
			} else {
				healthPointObjects [healthPoint].GetComponent<SpriteRenderer> ().enabled = false;	
			}
		}
	}

	void Start ()
	{
		myMover = GetComponent<Mover_ChibiCaldavel> ();
		anim = GetComponentInParent<Animator> ();
		initialColor = spRend.color;
		currentHealth = maxHealth;
	}

	void Update ()
	{
		
		// Public one-shot flag: setting it makes the next frame redraw the HUD once and then clear
		// the flag.
		if (healthHandlerBool) {
			healthHandlerBool = false;
			healthHUDHandler ();

		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Enemy damage is rate-limited: a hit at Time.time 3.0 sets nextWound to 4.6, so contact
		// before then does nothing.
		if (other.gameObject.tag == "Enemy" && Time.time > nextWound && myMover.ignoringEnemiesBool == false) {
			nextWound = Time.time + woundRate;
			Hurt (false);
		}

		// Hazards ignore nextWound; once the player is dead, deadBool inside Hurt stops repeat
		// contacts.
		if ((other.gameObject.tag == "Lava" || other.gameObject.tag == "BombTag") && myMover.ignoringEnemiesBool == false) {

			if ( ORK.Game.Variables.GetBool ("ORK_SidescrollerDifficulty_VeryEasy") ) {
				if ( !(other.gameObject.name.Contains("Spike")) ) { 
					currentHealth = -1;
				}
			}
			else {
				currentHealth = -1;			
			}

			Hurt (true);
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject.tag == "Enemy" && Time.time > nextWound && myMover.ignoringEnemiesBool == false) {
			nextWound = Time.time + woundRate;
			Hurt (false);
		}

		if ((other.gameObject.tag == "Lava" || other.gameObject.tag == "BombTag") && myMover.ignoringEnemiesBool == false) {

			if ( ORK.Game.Variables.GetBool ("ORK_SidescrollerDifficulty_VeryEasy") ) {
				if ( !(other.gameObject.name.Contains("Spike")) ) { 
					currentHealth = -1;
				}
			}
			else {
				currentHealth = -1;			
			}

			Hurt (true);
		}
	}

	void OnCollisionStay2D (Collision2D other)
	{
		if (other.gameObject.tag == "Enemy" && Time.time > nextWound && myMover.ignoringEnemiesBool == false) {
			nextWound = Time.time + woundRate;
			Hurt (false);
		}
	}

	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "Enemy" && Time.time > nextWound && myMover.ignoringEnemiesBool == false) {
			nextWound = Time.time + woundRate;
			Hurt (false);
		}

		if (other.gameObject.tag == "Lava" && myMover.ignoringEnemiesBool == false) {

			if ( ORK.Game.Variables.GetBool ("ORK_SidescrollerDifficulty_VeryEasy") ) {
				if ( !(other.gameObject.name.Contains("Spike")) ) { 
					currentHealth = -1;
				}
			}
			else {
				currentHealth = -1;			
			}

			Hurt (true);
		}
	}

	void FadeOut ()
	{
		myFader.SetActive (true);
		myFader.GetComponent<Animator> ().Play ("LD40_FadeOut_Clip", -1, 0f);
	}

	void Hurt (bool muteSound)
	{
		if (enabled && !invincible && !deadBool) {
			chibiHurtBool = true;

			// Health only drops outside very-easy mode, so there a hazard that set health to -1
			// still kills, while an enemy hit only flashes.
			if ( !ORK.Game.Variables.GetBool ("ORK_SidescrollerDifficulty_VeryEasy") ) {
				currentHealth--;
				healthHUDHandler ();

			}

			if (currentHealth < 1) { // Death
				LD40_AudioManagerScript.playerDeath_SEBool = true;
				deadBool = true;
				GetComponentInParent<Mover_ChibiCaldavel> ().enabled = false;
				GetComponentInParent<Check_If_Grounded_ChibiCaldavel> ().enabled = false;

				anim.SetFloat ("ModeNumber", 6f);
				if (!Mover_ChibiCaldavel.facingRight) {
					spRend.flipX = true;
				}
				anim.Play ("New State", -1, 0f);
				Invoke ("FadeOut", 2f);
				Invoke ("ReloadScene", 5f);

				chargedShotSystem.Stop ();

			} else {
				if (!muteSound) {
					LD40_AudioManagerScript.playerHit_SEBool = true;
				}
				HurtColor ();
				// Alternates between the hurt and initial colors every 0.1 s from 0.4 s to 1.5 s,
				// always ending on the initial color.
				Invoke ("HurtColor", 0.4f);
				Invoke ("ResetColor", 0.5f);
				Invoke ("HurtColor", 0.6f);
				Invoke ("ResetColor", 0.7f);
				Invoke ("HurtColor", 0.8f);
				Invoke ("ResetColor", 0.9f);
				Invoke ("HurtColor", 1.0f);
				Invoke ("ResetColor", 1.1f);
				Invoke ("HurtColor", 1.2f);
				Invoke ("ResetColor", 1.3f);
				Invoke ("HurtColor", 1.4f);
				Invoke ("ResetColor", 1.5f);

			}
		}
	}

	public void ReloadScene ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	void HurtColor ()
	{
		spRend.color = hurtColor;
	}

	void ResetColor ()
	{
		spRend.color = initialColor;
	}

	void OnDisable ()
	{
		foreach (GameObject obj in healthPointObjects) {
			obj.SetActive (false);
		}
		// Also cancels a pending FadeOut and ReloadScene, so disabling this component after death
		// stops the restart.
		CancelInvoke ();
	}
}
