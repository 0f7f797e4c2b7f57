/*
 * The LD40 boss's death, switched on by LD40_Enemy_Health when the boss runs out of health: like
 * a normal enemy's death, it leaves blood bloodYOffset above the boss and removes the boss.
 */
using UnityEngine;

public class LD40_Boss_Death_Events : MonoBehaviour
{
	void OnEnable ()
	{
		LD40_Enemy_Health health = GetComponent<LD40_Enemy_Health>();
		Vector3 bloodHeight = new Vector3(transform.position.x, transform.position.y + health.bloodYOffset, 0f);
		GameObject temporaryDeathBlood = Instantiate(health.blood, bloodHeight, Quaternion.identity);
		Destroy(temporaryDeathBlood, 1f);
		Destroy(gameObject);
	}
}
