/*
 * Gives this object's Animator a random playback speed between 0.2 and 0.6.
 */
using UnityEngine;

public class Stardust2DScript : MonoBehaviour 
{
	Animator anim;
	
	void Start () 
	{
		anim = GetComponent<Animator>();
		anim.speed = Random.Range(0.2f, 0.6f);
	}
}
