/*
 * Hides all child sprites until an object tagged Player enters this object's 2D trigger, and hides
 * them again when it leaves.
 */
using UnityEngine;

public class StardustParentScript : MonoBehaviour 
{
    Component[] sprends;
	// Use this for initialization
	void Start () 
    {
        // true includes inactive children. The list is taken once, so renderers added later are
        // not toggled.
        sprends = GetComponentsInChildren(typeof(SpriteRenderer), true);

        foreach (SpriteRenderer sprend in sprends)
        {
            sprend.enabled = false;
        }
	}

    void OnTriggerEnter2D (Collider2D other)
    {
        if(other.CompareTag("Player")==true)
        {
            foreach (SpriteRenderer sprend in sprends)
            {
                sprend.enabled = true;
            } 
        }
    } 

    void OnTriggerExit2D (Collider2D other)
    {
        if(other.CompareTag("Player")==true)
        {
            foreach (SpriteRenderer sprend in sprends)
            {
                sprend.enabled = false;
            }
        }
    }


}
