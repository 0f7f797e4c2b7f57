/*
 * Parents this object to the parent of a MovingPlatform-tagged trigger it enters, so it rides
 * along, and unparents on exit; inside blocks repeated entries.
 */
using UnityEngine;

public class Moving_Platform_Script : MonoBehaviour {

    private bool inside;

	
	void Start () 
    {
        inside = false;
	}

    private void OnTriggerEnter(Collider other)
    {
        if( !inside && other.gameObject.tag == "MovingPlatform")
        {
            transform.parent = other.transform.parent;
            inside = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "MovingPlatform")
        {
            transform.parent = null;
            inside = false;
        }
    }
    

}
