/*
 * Health component for 2D enemies. While the enemy lives, OnTriggerStay2D takes hits from player
 * projectiles, and from lava when the enemy is not immune, at most once per woundRate. It either
 * shows a deflection effect (invincible, unless the ORK very-easy flag is set) or subtracts
 * damage. A surviving hit flashes the sprite white. Death releases the coin, leaves an afterimage
 * and, unless overrideDeath is set, plays the sound, spawns blood and destroys the enemy. Setting
 * resetBool restores the health value captured at enable.
 */
using UnityEngine;
using ORKFramework;

public class LD41_Enemy_Health : MonoBehaviour {
public bool resetBool;
private int initialHealth;
public bool detachChildrenUponDeath = false;
public bool publicWoundBool = false;
private float woundRate = 0.2f;
private float nextWound = 0.0f;
public int health = 20;
public GameObject myCoin;
private GameObject deflectionGameObject;
public bool spawnDeflectionAtEnemyCenter;
public GameObject swordExplosion;
public GameObject blood;
private SpriteRenderer spRend;
private Color initialColor; 
private Vector3 bloodHeight;
public float bloodYOffset = 0.5f;
public bool immuneToLava = true;
public bool isBoss = false;
public bool overrideDeath = false;
public bool deadBool = false;
public float destroyTime = 0.5f;
public float bloodLifetime = 0.6f;
public float initialInvulnerabilityTime = 0.0f;
public bool setInitialColor = false;
public Color setColor;
public bool invincible = false;
public bool localScaleOff= false;
public float setScale = 1.0f;
public bool useSetScale= false;

	void Start () {
	deflectionGameObject = Resources.Load<GameObject>("Chibi_Deflect_Sheet_Prefab");
	}

	void OnEnable() {
	// The health at enable time is what resetBool restores.
	initialHealth = health;
	deadBool = false;
	spRend = GetComponentInChildren<SpriteRenderer>();

		if (setInitialColor == true) {
		initialColor = setColor;
		}
		else {
		initialColor = spRend.color;
		}

	// A hit is accepted only after this time, so initialInvulnerabilityTime protects a freshly
	// enabled enemy.
	nextWound = Time.time + initialInvulnerabilityTime;
	}

	void Update () {
		if (resetBool == true) {
		resetBool = false;
		health = initialHealth;
		deadBool = false;
		}
	}

	void OnTriggerStay2D (Collider2D other){
	if (deadBool == false) {
  // && binds tighter than ||, so projectiles always count and lava counts only when immuneToLava
  // is false.
  if(other.gameObject.tag == "PlayerProjectileTag" ||  other.gameObject.tag == "Lava" && immuneToLava == false){
  	if(Time.time > nextWound){
    nextWound = Time.time + woundRate;
           // This is set on every accepted hit, including deflected ones, and nothing here clears
           // it.
           publicWoundBool = true; 
    if(invincible == true  && ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy") == false){
       if(deflectionGameObject != null){
       		if(spawnDeflectionAtEnemyCenter == true){
			  Instantiate(deflectionGameObject, this.transform.position, Quaternion.identity);
       		}
       		else{
			  Instantiate(deflectionGameObject, other.transform.position, Quaternion.identity);
       		}

       }

    }else{
			if(other.gameObject.tag == "PlayerProjectileTag"){
			Instantiate (swordExplosion, other.transform.position, Quaternion.identity);
			}		
			// On very easy one hit removes 100. Otherwise a BigShot removes 4 and anything else 1,
			// so the default 20 health takes 20 normal hits or 5 BigShots.
			if(ORK.Game.Variables.GetBool("ORK_SidescrollerDifficulty_VeryEasy") == true){
			health -= 100;
			}
			else if(other.gameObject.name.Contains("BigShot")){
			health -= 4;
			}
			else{
			health -= 1;
			}

		if(health > 0){
			if(spRend){spRend.color = Color.white;}
			Invoke("resetColor", 0.2f);
		}else{
			if(detachChildrenUponDeath == true)
			{
			transform.DetachChildren();
			}
			if(myCoin) {
			myCoin.SetActive(true);
			// The coin is unparented so that it survives Destroy(gameObject) below.
			myCoin.transform.SetParent(null);
			}
			deadBool = true;
			SpawnTrail();
			if (overrideDeath == false) {
			LD40_AudioManagerScript.enemyHurt_SEBool = true;
			bloodHeight = new Vector3(transform.position.x, transform.position.y + bloodYOffset, 0.0f);
			GameObject DuplicateBlood = Instantiate(blood, bloodHeight, Quaternion.identity);
			Destroy(DuplicateBlood, bloodLifetime);
			Destroy(gameObject);	
		}

			// With overrideDeath the object stays alive but deadBool remains true, so it takes no
			// more hits until resetBool or a new enable.
			if (overrideDeath == true) {
			if(spRend){spRend.color = Color.white;}
			Invoke("resetColor", 0.2f);
			}
		}
		}
		  }//end can I wound him code
      }


	}//end dead bool
	}
	void resetColor() {
	if(spRend){spRend.color = initialColor;}
	}

	/// <summary>
	/// The afterimage is a new object with the current sprite and this object's position, scale and
	/// rotation. Layer_Order sorts it by z each physics step, and the object is destroyed after
	/// destroyTime.
	/// </summary>
	void SpawnTrail() {
	GameObject trail = new GameObject();
	SpriteRenderer newSprite = trail.AddComponent<SpriteRenderer>();
	newSprite.sprite = spRend.sprite;
	trail.transform.position = transform.position;
	trail.transform.localScale = gameObject.transform.localScale;
	trail.transform.rotation = gameObject.transform.rotation;
	trail.AddComponent<Layer_Order>();
	trail.AddComponent<Afterimage_Lerp>();
	Destroy(trail, destroyTime);
	}
}
