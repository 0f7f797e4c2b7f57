/*
 * Short explosion effect: nudges its spawn point by up to 0.2 on each axis, plays its clip from
 * the start and removes itself after 0.4 s.
 */
using UnityEngine;

public class LD41_Explosion_Script : MonoBehaviour {
private Animator anim;

	void Start() {
	transform.position += new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
	anim = GetComponentInChildren<Animator>();
	anim.Play("LD41_CircleExplosion_Clip",0 , 0.0f);
	Destroy(gameObject, 0.4f);
	}
}
