/*
 * Scales the object's Y by 1.414213 at start. While the player is in the airship, it turns the
 * object to match the airship camera's rotation.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera mainCamera;
	public bool airshipBillboard; //to fix error that was arising from non existent cameras
	GameObject myAirship;
	
	void Start()
	{
		transform.localScale = new Vector3(1f, 1.414213f, 1f);

		if (GameObject.Find ("Main Camera"))
		{
			mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
	}

	void LateUpdate()
	{
		// Rotation is zeroed every frame, so the object stays unrotated when airshipBillboard is
		// off or the player is outside the airship.
		transform.eulerAngles = Vector3.zero;

        if (airshipBillboard)
        {
            if (Airship_Controller_Script.inAirship == true)
            {
                if (mainCamera == null)
                {
                    myAirship = GameObject.Find("Airship_Root");
                    mainCamera = myAirship.transform.Find("Camera").GetComponent<Camera>();
                }
                transform.LookAt(transform.position + mainCamera.transform.rotation * Vector3.forward, mainCamera.transform.rotation * Vector3.up);
            }
            if (Airship_Controller_Script.inAirship == false)
            {
                // Cleared on leaving, so the airship camera is looked up again the next time
                // inAirship is true.
                mainCamera = null;
            }
        }
	}
}
