/*
 * Wraps Rewired player 0 in static calls, so any script can read axes and buttons by action name
 * without holding a reference. GetAxis, GetButton, GetButtonDown and GetButtonUp fetch the player
 * again on each call and return 0 or false when it is null. GetAxisInt, GetAnyButton and
 * GetRunButton_NoJoystickCheck use the cached player left by Start or an earlier call. An ORK
 * switch variable lets full stick deflection count as Run, and during battle the stick repeats
 * Left and Right on a timer.
 */
using UnityEngine;
using Rewired;

/// <summary>
/// Input manager that runs on Rewired.
/// </summary>
public class LanvaNex : MonoBehaviour {

    static Rewired.Player rewired_Player;
    public int rewiredPlayerId;

    /// <summary>
    /// Time.time of the last battle Left or Right that GetButton reported from the stick; the next
    /// one needs more than 0.25 s to pass.
    /// </summary>
    public static float cursorTimeSinceLastTrue_Left;
    public static float cursorTimeSinceLastTrue_Right;

    static public bool joystickRunBool(){
		if(ORKFramework.ORK.Game.Variables.GetBool("ORK_JoystickRunSwitchBool")){
			// Only full deflection passes: the int casts truncate toward zero, so -0.99 becomes 0
			// and fails the <= -1 test.
			if (GetAxis("HorizontalAxis") >= 1 || (int)GetAxis("HorizontalAxis") <= -1 || (int)GetAxis("VerticalAxis") >= 1 || (int)GetAxis("VerticalAxis") <= -1){
				return true;				
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	static public bool GetRunButton_NoJoystickCheck(){
		if(rewired_Player.GetButton("Run")){
			return true;
		} else {
			return false;
		}
	}


    static public float GetAxis (string actionName){

        rewired_Player = Rewired.ReInput.players.GetPlayer(0); //this has to be here for some reason
        if (rewired_Player == null){
            return 0f;
        }
        return rewired_Player.GetAxis(actionName);

    }

    static public int GetAxisInt (string actionName){

        // Example: 0.5 gives 1, -0.1 gives 0 and -0.3 gives -1; the cached player must already be
        // set by an earlier fetch.
        if (rewired_Player.GetAxis(actionName) > 0.2f){
            return 1;
        } else if (rewired_Player.GetAxis(actionName) < -0.2f){
            return -1;
        } else {
            return 0;
        }

    }

    

    static public bool GetButton (string actionName){


        if(ORKFramework.ORK.Battle.InBattle){

            if(actionName == "Left"){

                // Holding the stick left returns true at most once per 0.25 s; between repeats the
                // call falls through to the plain Rewired Left button.
                if(GetAxisInt("HorizontalAxis") == -1 && Time.time > cursorTimeSinceLastTrue_Left + 0.25f){
                    cursorTimeSinceLastTrue_Left = Time.time;
                    return true;
                }
                
            } else if(actionName == "Right" && GetAxisInt("HorizontalAxis") == 1 && Time.time > cursorTimeSinceLastTrue_Right + 0.25f){
                cursorTimeSinceLastTrue_Right = Time.time;
                return true;
            }

        }



        rewired_Player = Rewired.ReInput.players.GetPlayer(0); //this has to be here for some reason
        if (rewired_Player == null){
            Debug.Log("GetButton: rewired player is null");
            return false;
        }


        if(actionName == "Run" && joystickRunBool()){
			return true;
		} else {
            return rewired_Player.GetButton(actionName);
		}


    

    }

    static public bool GetButtonDown (string actionName) {

        rewired_Player = Rewired.ReInput.players.GetPlayer(0); //this has to be here for some reason
        if (rewired_Player == null){
            Debug.Log("GetButtonDown: rewired player is null");
            return false;
        }
        return rewired_Player.GetButtonDown(actionName);

    }

    static public bool GetButtonUp(string actionName) {
        rewired_Player = Rewired.ReInput.players.GetPlayer(0); //this has to be here for some reason
        if (rewired_Player == null){
            Debug.Log("GetButtonDown: rewired player is null");
            return false;
        }
        return rewired_Player.GetButtonUp(actionName);
    }

    static public bool GetAnyButton() {
        return rewired_Player.GetAnyButton();
    }




    


	// Use this for initialization
	void Start () {

        rewired_Player = Rewired.ReInput.players.GetPlayer(0); //this has to be here for some reason

    }

}
