/*
 * Stores the avatar's current position in the ORK game variable
 * Maze2D_AvatarPosition_GameVariable. It does this whenever the Menu button is pressed or a
 * collider tagged Enemy enters its 2D trigger, so the variable holds the position from the most
 * recent of these events.
 */
using UnityEngine;
using ORKFramework;

// ################################################################################
public class Maze2D_Avatar_SavedPositionSetter : MonoBehaviour {
    // ################################################################################
    private Vector3 myPosition;
    // ################################################################################
	// Update is called once per frame
	void Update () {
        if(Input.GetButtonDown("Menu")) {
            SetPosition();
        }
	}
    // ################################################################################
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.CompareTag("Enemy")) {
            SetPosition();
        }
    }
    // ################################################################################
   
   // ################################################################################
    private void SetPosition() { 
        // Both events share this method, so each call overwrites the value saved before.
        myPosition = transform.position;
        ORK.Game.Variables.Set("Maze2D_AvatarPosition_GameVariable", myPosition); 
    }

}
