/*
 * When a Player-tagged 2D collider enters this object's trigger, turns on the ColorLerpScript of
 * each direct child that has one. A foreach over a Transform visits immediate children only, so
 * deeper descendants are left as they are.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class CoinParent_2DMaze_Script : MonoBehaviour {
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<ColorLerpScript>())
                {
                    child.GetComponent<ColorLerpScript>().enabled = true;
                }
            }
        }
    }
}
