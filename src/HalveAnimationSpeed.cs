/*
 * Sets this object's Animator speed to 0.5 on every enable, whatever it was before.
 */
using UnityEngine;

public class HalveAnimationSpeed : MonoBehaviour
{

	void OnEnable ()
	{
		GetComponent<Animator>().speed = 0.5f;
	}
}
