/*
 * Three seconds after spawning, raises the explosion sound flag and spawns explosion graphics and
 * a hit box, each removed after 1 s. The bomb itself is removed 0.1 s after exploding.
 */
using UnityEngine;

public class LD40_Bomb_Script : MonoBehaviour
{
	public GameObject explosionGraphicsPrefab;
	public GameObject hitBoxPrefab;

	void Start ()
	{
		Invoke("Explode", 3f);
	}
	

	void Explode ()
	{
		LD40_AudioManagerScript.bombExplosion_SEBool = true;
		GameObject explosion = Instantiate(explosionGraphicsPrefab, transform.position, Quaternion.identity);
		Destroy (explosion, 1f);
		GameObject hitBox = Instantiate(hitBoxPrefab, transform.position, Quaternion.identity);
		Destroy (hitBox, 1f);
		Destroy (gameObject, 0.1f);
	}
}
