/*
 * Counts hits from PlayerProjectileTag triggers and stuns the enemy once its health is spent. Each
 * hit above zero removes one health and flashes the sprite yellow for 0.1 s. The next hit at zero
 * calls Stun, which disables the BattleComponent, spawns stunIcon iconHeight above the enemy and
 * keeps the sprite yellow. After 5 s, EndStun restores health, the component and the colour. With
 * health 20, the stun lands on the 21st hit, and hits while stunned change nothing.
 */
using UnityEngine;
using ORKFramework.Behaviours;

public class EnemyStunScript : MonoBehaviour {
	private int			initialHealth;
	public float		iconHeight;
	public bool			stunBool;
	public GameObject		stunIcon;
	public int			health = 20;
	private Behaviour	myBattleComponent;
	private SpriteRenderer spRend;
	private Color originalColor;
	public bool	useCustomInitialColor;
	public Color CustomInitialColor;

	void Start() {
		myBattleComponent = GetComponent<BattleComponent>();
		spRend = GetComponentInChildren<SpriteRenderer>();
		if (useCustomInitialColor) {
			originalColor = CustomInitialColor;
		} else {
			originalColor = spRend.color;
		}
		initialHealth = health;
	}

	private void OnTriggerEnter(Collider other) {
		if (!this.enabled) return;
		if (other.gameObject.tag == "PlayerProjectileTag") {
			if (health > 0) {
				health -= 1;
				if (spRend) {
					spRend.color = new Color32(255, 255, 0, 255);
				}
				Invoke("resetColor", 0.1f);
			}
			else if(!stunBool) {
				Stun();
			}
		}
	}

	void Stun() {
		myBattleComponent.enabled = false;
		Instantiate(stunIcon, new Vector3(this.transform.position.x, this.transform.position.y + iconHeight, this.transform.position.z), Quaternion.identity);
		stunBool = true;
		Invoke("EndStun", 5f);
		if (spRend) {
			spRend.color = new Color32(255, 255, 0, 255);
		}
	}

	void EndStun() {
		health = initialHealth;
		myBattleComponent.enabled = true;
		stunBool = false;
		resetColor();
	}

	void resetColor() {
		if (spRend) {
			spRend.color = originalColor;
		}
	}

}
