/*
 * Counts hits from trigger colliders tagged PlayerProjectileTag: each hit while health is above 1
 * lowers it by one and shifts the emission colour toward targetEmissionColor, and a hit at health
 * 1 or less spawns Blood and gibQuantity Giblets at height above the object, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockHealthScript : MonoBehaviour {

    public float health = 1;
    public GameObject Giblet;
    public GameObject Blood;
    public float height = 0.5f;
    Renderer rend;
    public int gibQuantity;
    private Color initialColor;
    public Color initalEmissionColor;
    public Color targetEmissionColor;

    private Vector3 bloodHeight;

	// Use this for initialization
	void Start () {

        rend = GetComponent<Renderer>();
        initialColor = rend.material.color;


    }
	
	void OnTriggerEnter (Collider other) {
        
        if (other.gameObject.tag == "PlayerProjectileTag")
        {

            if(health > 1)
            {

                health -= 1;

                // The factor is 1/health after the decrement: starting at 4, hits leave 3, 2 and
                // 1, giving 1/3, 1/2 and 1, so the glow reaches the target just before the fatal
                // hit.
                rend.material.SetColor("_EmissionColor", Color.Lerp(initalEmissionColor, targetEmissionColor, 1/health));
            }
            else
            {

                StartCoroutine("Die");

            }
            
        }
		
	}

    IEnumerator Die()
    {

        bloodHeight = new Vector3(transform.position.x,
            transform.position.y + height,
            transform.position.z);
            
        Instantiate(Blood, bloodHeight , Quaternion.identity);
        

        for (int i = 0; i < gibQuantity; i++)
        {

           

            Instantiate(Giblet, bloodHeight, Quaternion.identity);

        }

        Destroy(gameObject);

        yield return null;

    }

    void resetColor()
    {

        rend.material.color = initialColor;

    }
}
