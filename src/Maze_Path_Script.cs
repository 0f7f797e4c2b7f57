/*
 * Hides a maze path segment until the player first touches one of its circle triggers. It then
 * disables those triggers, shows the sprite, plays the animation state named by segmentName and
 * sets AudioManagerScript's maze path sound flag.
 */
using UnityEngine;

public class Maze_Path_Script : MonoBehaviour
{
	public string segmentName;
	private CircleCollider2D[] mazeTriggers;
	private bool extended;


	private Animator anim;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		GetComponent<SpriteRenderer>().enabled = false;
		mazeTriggers = GetComponents<CircleCollider2D>();
    }

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Player") && extended == false)
		{
			extended = true;
            AudioManagerScript.mazePathSoundBool = true;
            foreach (CircleCollider2D mazeT in mazeTriggers)
			{
				mazeT.enabled = false;
			}

			GetComponent<SpriteRenderer>().enabled = true;
			anim.Play(segmentName, 0, 0);
			// Only this component is destroyed, so the revealed sprite and its animation stay in
			// place.
			Destroy(this);
		}
	}
}
