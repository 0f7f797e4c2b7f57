/*
 * Plays one of two healing clips on the object's Animator at start, chosen by clipNumber. Any
 * value other than 0 or 1 plays neither.
 */
using UnityEngine;

public class SingleHeal_Spell_Script : MonoBehaviour {

	public int clipNumber;

	private Animator anim;

	void Start ()
	{
		anim = GetComponent <Animator>();

		if (clipNumber == 0) {
			anim.Play ("SingleHeal_Clip_1" );

		}

		if (clipNumber == 1) {
			anim.Play ("SingleHeal_Clip_2");

		}
	}

}
