/*
 * Central sound player: other scripts set the static flags, and Update plays each flagged clip
 * once through the single AudioSource and clears the flag. Enemy-hurt sounds are rate-limited by a
 * counter in FixedUpdate.
 */
using UnityEngine;

public class LD40_AudioManagerScript : MonoBehaviour {

private AudioSource myAudio;

//Audio Clips
public AudioClip playerHitSE;
public AudioClip jumpSE;
public AudioClip swordSE;
public AudioClip deathSE;
public AudioClip respawnSE;
public AudioClip enemyHurtSE;
public AudioClip collectionSE;
public AudioClip carpetSE;
public AudioClip bombExplosionSE;
public AudioClip dropSE;
public AudioClip buttonSE;


public static bool LD40_muteBool;

public static bool playerHit_SEBool;
public static bool sword_SEBool;
public static bool jump_SEBool;
public static bool playerDeath_SEBool;
public static bool respawn_SEBool;
public static bool enemyHurt_SEBool;
public static bool collection_SEBool;
public static bool carpet_SEBool;
public static bool bombExplosion_SEBool;
public static bool drop_SEBool;
public static bool button_SEBool;

private int enemyHurtSE_Timer;
private bool enemyHurtSE_Gate;

	// Use this for initialization
	void Start () {
	myAudio = GetComponent<AudioSource>();
	// This makes the respawn sound play on the first Update.
	respawn_SEBool = true;
	}

	// Update is called once per frame
	void FixedUpdate () {

		// The counter counts physics steps. After the fifth step since the last play it reopens
		// the gate, so the enemy-hurt sound plays at most once per five steps (0.1 s at Unity's
		// default 0.02 s step).
		enemyHurtSE_Timer += 1;
		if(enemyHurtSE_Timer > 4){
		enemyHurtSE_Timer = 0;
		enemyHurtSE_Gate = false;
		}

	}

	void Update () {

	if(playerHit_SEBool){
	playerHit_SEBool = false;
	myAudio.PlayOneShot(playerHitSE, 0.5f);
	}

	if(sword_SEBool){
	sword_SEBool = false;
	myAudio.PlayOneShot(swordSE, 0.6f);
	}	

	if(jump_SEBool){
	jump_SEBool = false;
	myAudio.PlayOneShot(jumpSE, 0.12f);
	}	

	if(playerDeath_SEBool){
	playerDeath_SEBool = false;
	myAudio.PlayOneShot(deathSE, 0.5f);
	}	

	if(respawn_SEBool){
	respawn_SEBool = false;
	myAudio.PlayOneShot(respawnSE, 0.5f);
	}	

	// While the gate is closed the flag stays set, so the request is played late rather than
	// dropped.
	if(enemyHurt_SEBool && !enemyHurtSE_Gate){
	enemyHurtSE_Timer = 0;
	enemyHurtSE_Gate = true;
	enemyHurt_SEBool = false;
	myAudio.PlayOneShot(enemyHurtSE, 0.8f);
	}	

	if(collection_SEBool){
	collection_SEBool = false;
	myAudio.PlayOneShot(collectionSE, 0.15f);
	}	

	if(carpet_SEBool){
	carpet_SEBool = false;
	myAudio.PlayOneShot(carpetSE, 0.2f);
	}	

	if(bombExplosion_SEBool){
	bombExplosion_SEBool = false;
	myAudio.PlayOneShot(bombExplosionSE, 0.3f);
	}	

	if(drop_SEBool){
	drop_SEBool = false;
	myAudio.PlayOneShot(dropSE, 0.4f);
	}

	if(button_SEBool){
	button_SEBool = false;
	myAudio.PlayOneShot(buttonSE, 0.4f);
	}

	}
}
