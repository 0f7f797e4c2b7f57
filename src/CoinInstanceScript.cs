/*
 * Adds 10 to the w component of one inventory slot when a Player-tagged collider enters the coin's
 * trigger, then removes the coin. The slot index is copied from CoinPlacerScript.inventoryNumber
 * in Awake, so it is whatever that static holds when the coin wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class CoinInstanceScript : MonoBehaviour
{
    int instanceInventoryNumber;

    void Awake ()
    {
        instanceInventoryNumber = CoinPlacerScript.inventoryNumber;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            StaticArrayDeclarer.inventoryVector4Array[instanceInventoryNumber].w = StaticArrayDeclarer.inventoryVector4Array[instanceInventoryNumber].w + 10;

            Destroy(gameObject);
        }
    }
}
