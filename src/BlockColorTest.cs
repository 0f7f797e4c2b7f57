/*
 * Steps a sprite through colours while a Player-tagged collider touches it and back to black after
 * it leaves, each step waiting 0.2 seconds. colorStage holds progress from 0 to 3, and every step
 * checks the stage it expects before moving, so overlapping coroutines move it at most one stage
 * per step. Awake also sets the sorting order from height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockColorTest : MonoBehaviour {

    private int colorStage = 0; // 0 == black, 3 == white, four stages, one stage changes every 0.2f seconds
    private bool colliding;
    private float transitionTime = 0.2f;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && colorStage >= 0)
        {
            colliding = true;
            StartCoroutine(Colorer());
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player") && colorStage == 0)
        {
            colliding = true;
            StartCoroutine(Colorer());
        }
    }

    IEnumerator Colorer()
    {
        yield return new WaitForSeconds(transitionTime);
        // Each check compares against the stage this step expects, so if UnColorer has lowered it
        // meanwhile, the step is skipped rather than jumping.
        if (colorStage == 0)
        {
            colorStage = 1;
            GetComponent<SpriteRenderer>().color = Color.blue;
        }
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 1)
        {
            colorStage = 2;
            GetComponent<SpriteRenderer>().color = Color.red;
        }
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 2)
        {
            colorStage = 3;
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        yield return new WaitForSeconds(transitionTime);
        // The stage stays 3 here; white is only a colour, and Update uses stage 3 with no contact
        // to start the fade back.
        if (colorStage == 3)
        {
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            colliding = false;
            StartCoroutine(UnColorer());
        }
    }

    IEnumerator UnColorer()
    {
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 3)
        {
            colorStage = 2;
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 2)
        {
            colorStage = 1;
            GetComponent<SpriteRenderer>().color = Color.red;
        }
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 1)
        {
            colorStage = 0;
            GetComponent<SpriteRenderer>().color = Color.blue;
        }
        yield return new WaitForSeconds(transitionTime);
        if (colorStage == 0)
        {
            GetComponent<SpriteRenderer>().color = Color.black;
        }
    }

	// Use this for initialization
	void Awake ()
    {
        // A block at y = 1.5 gets order -150 and one at y = -2 gets 200, so lower blocks draw over
        // higher ones.
        GetComponent<Renderer>().sortingOrder = (int)(transform.position.y * -100);
        GetComponent<SpriteRenderer>().color = Color.black;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!colliding && colorStage == 3) StartCoroutine(UnColorer());
    }
}
