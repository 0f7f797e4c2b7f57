using UnityEngine;

public class StardustParentScript : MonoBehaviour 
{
    Component[] sprends;
	// Use this for initialization
	void Start () 
    {
        sprends = GetComponentsInChildren(typeof(SpriteRenderer), true);

        SpriteRenderer sprend;

        foreach (SpriteRenderer sprend1 in sprends)
        {
            sprend = sprend1;
            sprend.enabled = false;
        }
	}

    void OnTriggerEnter2D (Collider2D other)
    {
        if(other.CompareTag("Player")==true)
        {
            SpriteRenderer sprend;

            foreach (SpriteRenderer sprend1 in sprends)
            {
                sprend = sprend1;
                sprend.enabled = true;
            } 
        }
    } 

    void OnTriggerExit2D (Collider2D other)
    {
        if(other.CompareTag("Player")==true)
        {
            SpriteRenderer sprend;

            foreach (SpriteRenderer sprend1 in sprends)
            {
                sprend = sprend1;
                sprend.enabled = false;
            }
        }
    }


}
