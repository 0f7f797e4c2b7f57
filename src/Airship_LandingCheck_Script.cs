/*
 * Tests whether the ground under the ship is flat enough to land, using three downward raycasts.
 * Every ten Update calls it refreshes showLandingText, which drives the landing prompt. Pressing
 * Accept runs the same test to set landingOK, which Airship_Controller_Script reads to begin its
 * descent toward pointA.
 */
using UnityEngine;

public class Airship_LandingCheck_Script : MonoBehaviour {

    //positions of the raycasts
    public Transform originA;
    public Transform originB;
    public Transform originC;

    public GameObject myLandingText;

    bool showLandingText;

    public LayerMask myLayerMask;

    /// <summary>
    /// The rays reach only five units, so the ship must be that close to a surface on myLayerMask
    /// for either check to pass.
    /// </summary>
    float myMaxDistance = 5f;

    //where the ray hits the ground
    [HideInInspector]
    public float pointA;
    /// <summary>
    /// pointA to pointC hold the hit heights from the last test in which all three rays hit; the
    /// controller descends to one unit above pointA.
    /// </summary>
    float pointB;
    float pointC;

    /// <summary>
    /// Set only by GroundChecker; nothing in this class sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool landingOK;

    /// <summary>
    /// All three pairwise height gaps must be under 0.3: hits at 10.0, 10.2 and 10.25 pass, while
    /// 10.0 and 10.4 fail.
    /// </summary>
    float threshold = 0.3f;

    Ray rayA;
    Ray rayB;
    Ray rayC;

    float timer;
    /// <summary>
    /// Counted in Update calls, not seconds, so the prompt check runs every tenth frame at any
    /// frame rate.
    /// </summary>
    float rate = 10f;

    //Method for activating the act of landing. Currently on the Accept button, but other buttons could be used to call the method.
    void Update () {

        // Manual landing is refused while ORK has control blocked or after landing has started.
        if(LanvaNex.GetButtonDown("Accept") && !ORKFramework.ORK.Control.Blocked && !landingOK){
            GroundChecker();
        }

        if(showLandingText){
            myLandingText.SetActive(true);
        }
        else{
            myLandingText.SetActive(false);
        }

        timer++;

        // The flag is cleared before each recheck, so the prompt stays on only while the latest
        // test passes.
        if(timer >= rate){
            showLandingText = false;
            timer = 0;
            // The automatic check only feeds the prompt and never sets landingOK.
            AutomaticGroundChecker();
        }

	}

    //Same as the method below, except doesn't require a button press to activate.
    void AutomaticGroundChecker(){
        //creates a couple rays below the ship to see how much the difference is in ground heights.
        rayA = new Ray(originA.position, Vector3.down);
        rayB = new Ray(originB.position, Vector3.down);
        rayC = new Ray(originC.position, Vector3.down);

        //debug feature that draws the rays in the editor so you can see where they're firing from
        Debug.DrawRay (originA.position, Vector3.down * 100f, Color.red, 0.5f);
        Debug.DrawRay (originB.position, Vector3.down * 100f, Color.red, 0.5f);
        Debug.DrawRay (originC.position, Vector3.down * 100f, Color.red, 0.5f);

        // The && chain stops at the first ray that misses, and heights are stored only when all
        // three hit; otherwise the earlier values remain.
        RaycastHit hitA, hitB, hitC;

        //if the raycasts hit the ground
        if (Physics.Raycast (rayA, out hitA, myMaxDistance, myLayerMask) && Physics.Raycast (rayB, out hitB, myMaxDistance, myLayerMask) && Physics.Raycast (rayC, out hitC, myMaxDistance, myLayerMask)) {
            pointA = hitA.point.y;
            pointB = hitB.point.y;
            pointC = hitC.point.y;

            //checks the difference in height. if the difference between all points is lower than the threshold, allow landing. Otherwise, don't.
            if(Mathf.Abs(pointA - pointB) < threshold && Mathf.Abs(pointA - pointC) < threshold && Mathf.Abs(pointC - pointB) < threshold){
                showLandingText = true;
            }
        }
    }

    void GroundChecker () {

        //creates a couple rays below the ship to see how much the difference is in ground heights.
        rayA = new Ray(originA.position, Vector3.down);
        rayB = new Ray(originB.position, Vector3.down);
        rayC = new Ray(originC.position, Vector3.down);

        //debug feature that draws the rays in the editor so you can see where they're firing from
        Debug.DrawRay (originA.position, Vector3.down * 100f, Color.red, 0.5f);
        Debug.DrawRay (originB.position, Vector3.down * 100f, Color.red, 0.5f);
        Debug.DrawRay (originC.position, Vector3.down * 100f, Color.red, 0.5f);

        RaycastHit hitA, hitB, hitC;

        //if the raycasts hit the ground
        if (Physics.Raycast (rayA, out hitA, myMaxDistance, myLayerMask) && Physics.Raycast (rayB, out hitB, myMaxDistance, myLayerMask) && Physics.Raycast (rayC, out hitC, myMaxDistance, myLayerMask)) {
            pointA = hitA.point.y;
            pointB = hitB.point.y;
            pointC = hitC.point.y;

            //checks the difference in height. if the difference between all points is lower than the threshold, allow landing. Otherwise, don't.
            if(Mathf.Abs(pointA - pointB) < threshold && Mathf.Abs(pointA - pointC) < threshold && Mathf.Abs(pointC - pointB) < threshold){
                landingOK = true;
            }
        }
	}
}
