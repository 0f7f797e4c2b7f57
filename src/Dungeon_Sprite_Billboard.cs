/*
 * Turns a sprite every frame to match the dungeon camera's yaw only, and looks the camera up by
 * name until it is found.
 */
using UnityEngine;

public class Dungeon_Sprite_Billboard : MonoBehaviour
{
	private GameObject myMainCamera;
    private bool cameraFound;

    void Start ()
    {
        
        myMainCamera = GameObject.Find("dungeonMainCamera");
	}
	
	void LateUpdate ()
    {
        // If the camera is later destroyed, this check fails and the search below runs again, so
        // rotation resumes once a camera exists.
        if (cameraFound && myMainCamera)
        {
            transform.eulerAngles = new Vector3(0, myMainCamera.transform.eulerAngles.y, 0);
        }
        
        else if (GameObject.Find("dungeonMainCamera"))
        {
            myMainCamera = GameObject.Find("dungeonMainCamera");
            cameraFound = true;
        }
	}
}
