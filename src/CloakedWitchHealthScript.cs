/*
 * Tracks hit points for this enemy. Each trigger contact with a player projectile counts down and
 * flashes both sprites yellow for a tenth of a second. Once health is already zero, the next hit
 * runs Die, which spawns blood, a husk and giblets, removes the Body object, activates
 * EmergedWitch and destroys this object shortly after.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class CloakedWitchHealthScript : MonoBehaviour
{
    public GameObject Giblet;
    public GameObject Blood;
    public GameObject Husk;
    public GameObject Body;
    public GameObject EmergedWitch;

    public int health = 20;
    public int gibQuantity;
    public float height = 0.5f;

    public SpriteRenderer bodySpRend;
    public SpriteRenderer headSpRend;

    Color bodyInitialColor;
    Color headInitialColor;

    Vector3 bloodHeight;

    void Start ()
    {
        // Stores the starting colours so resetColor can restore them after a flash.
        bodyInitialColor = bodySpRend.color;
        headInitialColor = headSpRend.color;
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "PlayerProjectileTag")
        {
            
            // A hit at zero health does not subtract further; with health 20, the first 20 hits
            // count down to 0 and the 21st starts Die.
            if (health > 0)
            {
                health = health - 1;

                bodySpRend.color = new Color32(255, 255, 0, 255);
                headSpRend.color = new Color32(255, 255, 0, 255);
                Invoke("resetColor", 0.1f);
            }
            else if (Body)
            {
                // Only reached while Body is present; Die destroys Body.
                StartCoroutine("Die");
            }
            
            
        }
    }

    IEnumerator Die()
    {

        // Blood and giblets appear height units above this object's position.
        bloodHeight = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);
        Instantiate(Blood, bloodHeight, Quaternion.identity);

        // The husk is placed one unit further along z than Body.
        Instantiate(Husk, new Vector3(Body.transform.position.x, Body.transform.position.y, Body.transform.position.z + 1), Quaternion.identity);

        for (int i = 0; i < gibQuantity; i++)
        {
            Instantiate(Giblet, bloodHeight, Quaternion.identity);
        }

        Destroy(Body);

        // Stops this object from registering collisions during the 0.1-second delay before it is
        // destroyed.
        GetComponent<Rigidbody>().detectCollisions = false;

        EmergedWitch.SetActive(true);
        Destroy(gameObject, 0.1f);


        // All the work above runs as soon as StartCoroutine is called; the single yield only ends
        // the coroutine.
        yield return null;
    }

    /// <summary>
    /// Each renderer is checked separately, so a destroyed sprite does not stop the other from
    /// being restored.
    /// </summary>
    void resetColor()
    {
        if (headSpRend)
        {
            headSpRend.color = headInitialColor;
        }

        if (bodySpRend)
        {
            bodySpRend.color = bodyInitialColor;
        }
    }

}
