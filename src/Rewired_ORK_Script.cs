/*
 * Static helpers that fetch Rewired player 0 on every call and return its axis or button state for
 * an action name, with 0 or false when no player is returned.
 */
using UnityEngine;
using Rewired;

public class Rewired_ORK_Script : MonoBehaviour
{
    /// <summary>
    /// Shared static field that every helper call and every instance's Start overwrite; because
    /// each helper fetches the player again, the helpers work without any instance having run
    /// Start.
    /// </summary>
    private static Player rewired_Player;
    public int rewiredPlayerId = 0; // The Rewired player id of this character

    public static float RW_GetAxis (string actionName)
    {
        rewired_Player = ReInput.players.GetPlayer(0);

        if (rewired_Player == null)
        {
            return 0f;
        }

        return rewired_Player.GetAxis(actionName);
    }

    public static bool RW_GetButton (string actionName)
    {
        rewired_Player = ReInput.players.GetPlayer(0);

        if (rewired_Player == null)
        {
            Debug.Log("GetButton: rewired player is null");
            return false;
        }

        return rewired_Player.GetButton(actionName);
    }

    public static bool RW_GetButtonDown (string actionName)
    {
        rewired_Player = ReInput.players.GetPlayer(0);

        if (rewired_Player == null)
        {
            Debug.Log("GetButtonDown: rewired player is null");
            return false;
        }

        return rewired_Player.GetButtonDown(actionName);
    }

    void Start()
    {
        rewired_Player = ReInput.players.GetPlayer(0);
    }
}
