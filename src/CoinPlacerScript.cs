/*
 * Resets the shared inventoryNumber to 0 in Start, then counts it up one hundred times, leaving it
 * at 100; coins read this value in their Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class CoinPlacerScript : MonoBehaviour {

    public GameObject coinTransform;
    float doThing;
    public static int inventoryNumber;

    void Start ()
    {
        inventoryNumber = 0;
        for (int i = 0; i < 100; i++)
        {
            inventoryNumber++;
        }
    }
}
