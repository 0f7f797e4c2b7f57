using UnityEngine;

/// <summary>
/// Uses the "ZoomOut" and "ZoomIn" buttons to switch the camera between perspective and two
/// orthographic sizes. A press is ignored while the other button is held.
/// </summary>
public class ZoomWithScrollWheel : MonoBehaviour
{
    Camera cam;
    /// <summary>
    /// Both flags start true, so the first press of either button switches to perspective.
    /// </summary>
    private bool zoomedOut = true;
    private bool zoomedIn = true;

	// Use this for initialization
	void Start () {
        cam = GetComponent<Camera>();
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        //ZOOM OUT

        if (LanvaNex.GetButtonDown("ZoomOut") && !LanvaNex.GetButton("ZoomIn"))
        {
            // ZoomOut clears zoomedIn and then flips zoomedOut. From perspective or zoomed-in, it
            // switches to orthographic size 7.2. From size 7.2, it returns to perspective.
            if(zoomedIn)
            {
                zoomedIn = false;
            }

            if(zoomedOut)
            {
                zoomedOut = false;
                cam.orthographic = false;
            }
            else
            {
                zoomedOut = true;
                cam.orthographic = true;
                cam.orthographicSize = 7.2f;
            }

        }

        //ZOOM IN

        if (LanvaNex.GetButtonDown("ZoomIn") && !LanvaNex.GetButton("ZoomOut"))
        {
            // ZoomIn works the same way with size 1.8, so it can go straight from size 7.2 to 1.8.
            if (zoomedOut)
            {
                zoomedOut = false;
            }


            if (zoomedIn)
            {
                zoomedIn = false;
                cam.orthographic = false;
            }
            else
            {
                zoomedIn = true;
                cam.orthographic = true;
                cam.orthographicSize = 1.8f;
            }

        }

    }
}
