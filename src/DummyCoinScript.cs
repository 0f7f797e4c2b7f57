/*
 * After half a second, if this holder still has a child, moves its first child to the scene root
 * and destroys the holder. Otherwise the holder stays.
 */
using UnityEngine;

public class DummyCoinScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Invoke("CheckCoin", 0.5f);
    }

    void CheckCoin()
    {
        // If the child still exists, detach it and remove this holder.
        if (this.transform.childCount != 0)
        {
            this.transform.GetChild(0).SetParent(null);
            Destroy(this.gameObject);
        }
    }

}
