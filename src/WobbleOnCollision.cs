/*
 * When a "Player" object enters the trigger, this enables the sibling SpriteWobbleScript for 5
 * seconds. While isWobbling is set, further entries are ignored.
 */
using UnityEngine;


public class WobbleOnCollision : MonoBehaviour
{

    private bool isWobbling;



    void OnTriggerEnter(Collider other)
    {

        // The single & evaluates both sides, but for bools the result is the same as &&.
        if (other.gameObject.tag == "Player" & isWobbling == false)
        {
            isWobbling = true;
            this.GetComponent<SpriteWobbleScript>().enabled = true;

            Invoke("StopWobbling", 5);
        }

    }

    void StopWobbling()
    {
        isWobbling = false;
        this.GetComponent<SpriteWobbleScript>().enabled = false;

    }


}
