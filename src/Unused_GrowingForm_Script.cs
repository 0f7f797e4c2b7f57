/*
 * Shows a sprite after a player has stayed inside a 2D trigger for transitionTime seconds, and
 * plays the up clip when it appears. When the player leaves, it plays the down clip and hides the
 * sprite after the same delay. growStage is 0 while hidden, 1 while shown and 2 while shrinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Unused_GrowingForm_Script : MonoBehaviour {

    public string upClipName;
    public string downClipName;
    int growStage;
    Animator anim;
    float transitionTime = 2;

    void Awake ()
    {
        anim = GetComponent<Animator>();
        // The sprite starts hidden and stays hidden until Grower shows it.
        GetComponent<SpriteRenderer>().enabled = false;	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            if(growStage == 0)
            {
                // Growing can only start from stage 0. Re-entering during stage 2 starts nothing,
                // so the player has to leave and come back after the sprite is hidden.
                StartCoroutine(Grower());
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
    // Stopping all coroutines first cancels a pending Grower, so leaving within 2 s shows nothing.
    // In stage 0, UnGrower only waits and changes nothing.
    StopAllCoroutines();
    StartCoroutine(UnGrower());
        }
    }


    IEnumerator Grower ()
    {
        yield return new WaitForSeconds(transitionTime);
        if (growStage == 0)
        {
            growStage = 1;
            anim.Play(upClipName, 0, 0);
            GetComponent<SpriteRenderer>().enabled = true;
        }
       
    }

    IEnumerator UnGrower()
    {

        if(growStage == 1)
        {
            growStage = 2;
            anim.Play(downClipName, 0, 0);
        }
        yield return new WaitForSeconds(transitionTime);
       
        if (growStage == 2)
        {
            growStage = 0;
            GetComponent<SpriteRenderer>().enabled = false;
        }


    }
}
