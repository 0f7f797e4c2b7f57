/*
 * Manages the player's hit points and death. Max health gains one for each potion collected. Enemy
 * contact costs one point at most once every 1.6 seconds, while lava or a bomb sets health to -1
 * so the next decrement kills. Death disables movement and ground checks, plays the fade and
 * reloads the scene after three seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LD40_Player_Health : MonoBehaviour {

	public GameObject myFader;

	private bool deadBool;

	private float woundRate = 1.6f;
	private float nextWound;

	public int maxHealth;

	public SpriteRenderer spRend;
	private Color initialColor;

	private Animator anim;

	public int currentHealth;

    private void Start () {

        // With all four potions collected, an inspector maxHealth of 3 becomes 7.
        if (LD40_ItemCollectionScript.potion1Acquired)
            maxHealth += 1;
        if (LD40_ItemCollectionScript.potion2Acquired)
            maxHealth += 1;
        if (LD40_ItemCollectionScript.potion3Acquired)
            maxHealth += 1;
        if (LD40_ItemCollectionScript.potion4Acquired)
            maxHealth += 1;

        anim = GetComponentInParent<Animator> ();
		initialColor = spRend.color;
		currentHealth = maxHealth;
	}
		
	private void Update () {

		// Holding P sets health to zero, so this Hurt call takes it below zero and kills. After
		// that, deadBool makes later calls do nothing.
		if (Input.GetKey ("p")) {
			currentHealth = 0;
			Hurt ();
		}


	}

    private void OnTriggerEnter2D (Collider2D other) {

        if (other.gameObject.tag == "Enemy" && Time.time > nextWound) {
			// All four contact callbacks share nextWound, so an enemy touching in several ways
			// still costs one point per window.
			nextWound = Time.time + woundRate;
			Hurt ();
			
		}

		if (other.gameObject.tag == "Lava" ||other.gameObject.tag == "BombTag") {
			currentHealth = -1;
			Hurt ();
		}

	}

	void OnTriggerStay2D (Collider2D other) {

		if (other.gameObject.tag == "Enemy" && Time.time > nextWound) {
			nextWound = Time.time + woundRate;
			Hurt ();

		}

		if (other.gameObject.tag == "Lava" || other.gameObject.tag == "BombTag") {
			currentHealth = -1;
			Hurt ();
		}

	}

	void OnCollisionStay2D (Collision2D other) {

		if (other.gameObject.tag == "Enemy" && Time.time > nextWound) {
			nextWound = Time.time + woundRate;
			Hurt ();

		}

	}

    void OnCollisionEnter2D (Collision2D other) {
        if (other.gameObject.tag == "Enemy" && Time.time > nextWound) {
            nextWound = Time.time + woundRate;
            Hurt();

        }
        if (other.gameObject.tag == "Lava") {
            currentHealth = -1;
            Hurt();
        }

    }

    void Hurt () {

		if (this.enabled && !deadBool) {
            
            
            // Reaching zero is survivable; death needs a value below zero. A maxHealth of 3
            // survives three hits and dies on the fourth.
            currentHealth += -1;

			if (currentHealth < 0) {

				//Mark Player Dead
				LD40_AudioManagerScript.playerDeath_SEBool = true;

				deadBool = true;
				GetComponentInParent<Mover_2D_Sidescroller> ().enabled = false;
				GetComponentInParent<Check_If_Grounded_Sidescroller> ().enabled = false;
				anim.SetFloat ("ModeNumber", 4);
				if (!Mover_2D_Sidescroller.facingRight)
					spRend.flipX = true;
				anim.Play ("New State", -1, 0f);

				// Fade Out
				myFader.SetActive (true);
				myFader.GetComponent<Animator> ().Play ("LD40_FadeOut_Clip", -1, 0f);

				// Level Restart
				Invoke ("ReloadScene", 3f);
			}

			else {

				LD40_AudioManagerScript.playerHit_SEBool = true;

				HurtColor ();

				// The sprite stays white until 0.4 seconds, then alternates every 0.1 seconds
				// until 1.5, just inside the 1.6-second wound window.
				Invoke ("HurtColor", .4f);
				Invoke ("ResetColor", .5f);
				Invoke ("HurtColor", .6f);
				Invoke ("ResetColor", .7f);
				Invoke ("HurtColor", .8f);
				Invoke ("ResetColor", .9f);
				Invoke ("HurtColor", 1f);
				Invoke ("ResetColor", 1.1f);
				Invoke ("HurtColor", 1.2f);
				Invoke ("ResetColor", 1.3f);
				Invoke ("HurtColor", 1.4f);
				Invoke ("ResetColor", 1.5f);

			}
		}

	}

	public void ReloadScene () {
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	void HurtColor () {
		spRend.color = Color.white;
	}

	void ResetColor () {
		spRend.color = initialColor;
	}

	void OnDisable () {
		CancelInvoke ();
	}

}
