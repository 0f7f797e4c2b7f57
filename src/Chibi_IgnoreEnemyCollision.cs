/*
 * On touching an object tagged "Enemy" or "Enemy_NonHazardous", turns off collision between this
 * collider and that one from then on.
 */
using UnityEngine;

public class Chibi_IgnoreEnemyCollision : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Enemy_NonHazardous") 
		{
			Physics2D.IgnoreCollision(GetComponent<Collider2D>(), col.collider);
		}
	}

}
