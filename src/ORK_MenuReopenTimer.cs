/*
 * Counts fixed steps; on the 41st it clears the ORKMenuTimerBool game variable and destroys its
 * own game object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ORKFramework;

public class ORK_MenuReopenTimer : MonoBehaviour
{
    
    private int timerInt;

    void FixedUpdate()
    {
        timerInt = timerInt + 1;
        if (timerInt > 40)
        {
            ORK.Game.Variables.Set("ORKMenuTimerBool", false);
            Destroy(gameObject);
        }
    }
}
