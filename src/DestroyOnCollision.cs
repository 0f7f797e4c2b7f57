/*
 * Destroys this object 0.1 seconds after a 2D trigger meets an Enemy-tagged collider whose root
 * hierarchy holds an LD41_Enemy_Health with health of zero or more.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour {

    
    void OnTriggerEnter2D(Collider2D other)
    {
        // If its an enemy and had the enemy health, then destroy
        if (other.gameObject.tag == "Enemy" && other.transform.root.gameObject.GetComponentInChildren<LD41_Enemy_Health>())
        {
            if (other.transform.root.gameObject.GetComponentInChildren<LD41_Enemy_Health>().health >= 0)
            {
                Destroy(this.gameObject, 0.1f);
            }
        }
    }
}
