/*
 * Tracks an enemy's hit points against player projectiles and bombs. A projectile costs one point
 * and flashes the sprite white for 0.2 seconds; when health runs out, an ordinary enemy leaves a
 * one-second blood effect and is destroyed. A bomb kills an ordinary enemy outright but costs a
 * boss ten points. A boss is not destroyed here; instead, Update enables its death-events
 * component once health reaches zero.
 */
using UnityEngine;

public class LD40_Enemy_Health : MonoBehaviour {
	public int health = 20;

	public GameObject swordExplosion;

	private SpriteRenderer spRend;
	private Color initialColor;

	public GameObject blood;
	private Vector3 bloodHeight;
	public float bloodYOffset = 0.5f;

    public bool isBoss;

	private void Start () {
		// The sprite may sit on a child object, and its starting colour is kept so resetColor can
		// restore it after a flash.
		this.spRend = GetComponentInChildren<SpriteRenderer> ();
		this.initialColor = spRend.color;
	}

	private void Update () {
        if (isBoss)
            if (health <= 0)
                bossDie();

	}

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "PlayerProjectileTag") {
            LD40_AudioManagerScript.enemyHurt_SEBool = true;

            Instantiate(swordExplosion, this.transform.position, Quaternion.identity);
            Destroy(other.gameObject, 0.5f);
            health--;

            if (health > 0){
                if (spRend)
                    spRend.color = Color.white;
                Invoke("resetColor", .2f);
            }
            else if (!isBoss)
            {
                // Detaching first keeps this object's children in the scene when it is destroyed.
                if (this.gameObject.name.Contains("HorizontalFish"))
                    transform.DetachChildren();
                bloodHeight = new Vector3(transform.position.x, transform.position.y + bloodYOffset, 0f);
                GameObject temporaryDeathBlood = Instantiate(blood, bloodHeight, Quaternion.identity);
                Destroy(temporaryDeathBlood, 1f);
                Destroy(this.gameObject);
            }
        }
        if (other.gameObject.tag == "BombTag")
        {
            if (isBoss)
            {
                // A boss with the default 20 health drops to 10 after one bomb and to 0 after two,
                // which Update then treats as dead.
                health -= 10;

                LD40_AudioManagerScript.enemyHurt_SEBool = true;

                if (health > 0)
                {
                    if (spRend)
                        spRend.color = Color.white;
                    Invoke("resetColor", .2f);
                }
                else
                {
                    //we're mostly just done.
                }
                
            }
            else
            {
                if (this.gameObject.name.Contains("HorizontalFish"))
                    transform.DetachChildren();
                bloodHeight = new Vector3(transform.position.x, transform.position.y + bloodYOffset, 0f);
                GameObject temporaryDeathBlood = Instantiate(blood, bloodHeight, Quaternion.identity);
                Destroy(temporaryDeathBlood, 1f);
                Destroy(this.gameObject);
            }
        }
    }

    void resetColor() {
        if (spRend)
            this.spRend.color = initialColor;
    }

    void bossDie() {
        GetComponent<LD40_Boss_Death_Events>().enabled = true;
    }
}
