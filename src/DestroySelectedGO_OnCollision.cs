/*
 * When the Player touches this object by collision or trigger, objectToBeDestroyed is destroyed.
 * This component then removes itself so it acts only once.
 */
using UnityEngine;

public class DestroySelectedGO_OnCollision : MonoBehaviour {

    public GameObject objectToBeDestroyed;
    
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Destroy(objectToBeDestroyed);
            Destroy(this);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(objectToBeDestroyed);
            Destroy(this);
        }

    }
}
