/*
 * After a 0.1-second delay, finds the Player-tagged object and disables the first
 * DarkbringerEffect among it and its children.
 */
using UnityEngine;
using Picturesque.Darkbringer;

public class DisablePlayerDitherOnWorldMap : MonoBehaviour {

    private GameObject myPlayer;
	// Use this for initialization
	void Start () {
        Invoke("SeekAndDestroy", 0.1f);
	}

    void SeekAndDestroy()
    {
        myPlayer = GameObject.FindWithTag("Player");
        myPlayer.GetComponentInChildren<DarkbringerEffect>().enabled = false;
    }
    
}
