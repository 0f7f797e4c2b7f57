/*
 * Turns off global fog at start and refreshes environment lighting through DynamicGI.
 */
using UnityEngine;

public class disableFogAndSkyBox : MonoBehaviour
{
    public Camera myCam;

    // Use this for initialization
    void Start()
    {
        RenderSettings.fog = false;
        DynamicGI.UpdateEnvironment();
    }
}
