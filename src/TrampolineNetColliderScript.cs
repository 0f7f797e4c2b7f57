/*
 * Once per second, this disables its MeshCollider while the object named "Player_Field" is falling
 * faster than 2 units per second, and enables it otherwise.
 */
using UnityEngine;

public class TrampolineNetColliderScript : MonoBehaviour {

    public GameObject Trampolee;
    // Use this for initialization
    void Start()
    {

        // The player is looked up after 0.1 s. The check at time 0 does nothing because Trampolee
        // is still null unless it was set in the inspector.
        Invoke("FindTrampolee", .1f);

        InvokeRepeating("ReactToPlayerSpeed", 0, 1);


    }


    void FindTrampolee()
    {


        Trampolee = GameObject.Find("Player_Field");


    }



    void ReactToPlayerSpeed()
    {
        if (Trampolee)
        {
            if (Trampolee.GetComponent<Rigidbody>().velocity.y < -2)
            {
                GetComponent<MeshCollider>().enabled = false;
            }
            else
            {
                GetComponent<MeshCollider>().enabled = true;
            }
        }


    }

}
