/*
 * At start, moves the object to a fixed world position if the active scene's name contains
 * "Battle". In any other scene the object stays where it was placed.
 */
using UnityEngine;

public class SetBattlePosition : MonoBehaviour {


    public Vector3 myBattlePosition;
 
    // Use this for initialization
    void Start ()
    {
        string currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (currentScene.Contains("Battle"))
        {

            transform.position = myBattlePosition;
        }




    }

}
