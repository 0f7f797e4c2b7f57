/*
 * Flies the airship from stick and button input through its Rigidbody while tilting the child
 * model with a timed rotation lerp. Once Airship_LandingCheck_Script sets landingOK, Update stops
 * reading input and FixedUpdate lowers the ship toward the checker's pointA, then spawns
 * landingEventStarter. Start turns off sun shadows, swaps the ocean material and enables the
 * mirror scripts; OnDisable undoes those three.
 */
using UnityEngine;

public class Airship_Controller_Script : MonoBehaviour {

    #region Booleans

    /// <summary>
    /// xAxisBool and yAxisBool mark an axis whose push has already started a tilt lerp; lerpBool
    /// marks an active tilt that still owes a lerp when an axis is released.
    /// </summary>
    bool xAxisBool;
    bool yAxisBool;
    /// <summary>
    /// landingParametersSet makes the landing setup run once; landingFinished ends the descent
    /// after the event starter is spawned.
    /// </summary>
    bool landingParametersSet;
    bool delayBool;
    bool _isLerping;
    bool landingFinished;
    bool showingText;
    bool lerpBool;

    #endregion

    int xRaw;
    int yRaw;
    int airshipPositionNumber;

    Transform airshipModel;

    Vector3 landingPosition;

    float currentSpeed;

    Rigidbody rb;

    Quaternion startRotation;
    Quaternion endRotation;

    //Lerp variables
    Vector3 _startPosition;
    Vector3 _endPosition;

    float _timeStartedLerping;

    //rotation values
    public float turnAngle = 30.0f;
    public float tiltAngle = 15.0f;
    public float turnSpeed = 2.0f;
    public float fastSpeed = 2.0f;
    public float slowSpeed = 1.5f;
    public float upwardSpeed = 1.0f;
    public float downwardSpeed = 2.0f;
    public float delayTime = 0.1f;
    public float timeTakenDuringLerp = 0.1f;
    float maxAltitude = 90f;

    Airship_LandingCheck_Script landingChecker;

    public GameObject landingEventStarter;

    //a reference to the camera
    public GameObject airshipCamera;

    public Material skyboxMat;

    GameObject myMirror;

    GameObject myOcean;

    Renderer myOceanRenderer;

    Material initialOceanMat;
    public Material transparentOceanMat;

    public GameObject maxAltitudeText;

    /// <summary>
    /// Static, so other scripts can read it without a reference; true from Start until OnDisable.
    /// </summary>
    public static bool inAirship;

    GameObject mySun;
    
    /// <summary>
    /// Shows the ceiling warning for one second; showingText stops Update from restarting it while
    /// it is up.
    /// </summary>
    void ShowMaxAltText(){
        maxAltitudeText.SetActive(true);
        Invoke("HideMaxAltText", 1f);
        showingText = true;
    }

    void HideMaxAltText(){
        maxAltitudeText.SetActive(false);
        showingText = false;
    }

    void Start(){

        mySun = GameObject.Find("Sun");

        // Sun shadows stay off during flight; OnDisable and the end of the landing descent set
        // them back to soft.
        mySun.GetComponent<Light>().shadows = LightShadows.None;

        gameObject.name = "Airship_Root";

        inAirship = true;

        HideMaxAltText();

        myOcean = GameObject.Find("Ocean");

        myMirror = GameObject.Find("Mirror");

        if(myOcean){
            myOceanRenderer = myOcean.GetComponent<Renderer>();
            // Keeps the ocean's own material so OnDisable can restore it after flight used
            // transparentOceanMat.
            initialOceanMat = myOceanRenderer.material;
            myOceanRenderer.material = transparentOceanMat;
        }

        if(myMirror){
            myMirror.GetComponent<MirrorScript>().enabled = true;
            myMirror.GetComponentInChildren<MirrorReflectionScript>().enabled = true;
            myMirror.GetComponentInChildren<MirrorCameraScript>().enabled = true;
        }


        RenderSettings.fog = true;
        RenderSettings.skybox = skyboxMat;
        DynamicGI.UpdateEnvironment();
        rb = GetComponent<Rigidbody>();
        // Fixed child indexes: the model must be child 0 and the camera child 3, and the inspector
        // value of airshipCamera is always replaced here.
        airshipModel = transform.GetChild(0);
        landingChecker = GetComponent<Airship_LandingCheck_Script>();
        airshipCamera = transform.GetChild(3).gameObject;
    }

	void OnDisable () {

        if(mySun != null){
            mySun.GetComponent<Light>().shadows = LightShadows.Soft;
        }

        inAirship = false;

        if(myMirror){
            myMirror.GetComponent<MirrorScript>().enabled = false;
            myMirror.GetComponentInChildren<MirrorReflectionScript>().enabled = false;
            myMirror.GetComponentInChildren<MirrorCameraScript>().enabled = false;
        }

        if(myOcean){
            myOceanRenderer.material = initialOceanMat;
        }

	}

    /// <summary>
    /// Starts a new lerp from the model's current local rotation toward pitch yRaw*tiltAngle, yaw
    /// xRaw*turnAngle and a bank that is doubled while Jump or Slap is held and halved otherwise.
    /// With turnAngle 30 and xRaw 1, the roll target is -60 when moving forward and -15 when not.
    /// </summary>
    void StartLerping () {
        delayBool = true;

        if(LanvaNex.GetButton("Jump") || LanvaNex.GetButton("Slap")){
            endRotation = Quaternion.Euler(yRaw * tiltAngle, xRaw * turnAngle, -xRaw * turnAngle * 2);
        }
        else{
            endRotation = Quaternion.Euler(yRaw * tiltAngle, xRaw * turnAngle, -xRaw * turnAngle / 2);
        }

        startRotation = airshipModel.localRotation;
        _isLerping = true;
        _timeStartedLerping = Time.time;
    }

    void SetDelayBool () {
        delayBool = false;
    }

    void FixedUpdate(){

        // Runs once the checker approves and keeps going until the ground is reached.
        if(landingChecker.landingOK && !landingFinished){

            if(!landingParametersSet){
                // With both axes zeroed, StartLerping targets Euler(0,0,0), so the model levels
                // out while collisions and velocity are dropped.
                landingParametersSet = true;
                airshipCamera.GetComponent<CameraFollowRotation>().landingMode = true;
                airshipModel.GetComponent<Non_RB_PositionOscillate>().enabled = false;
                rb.detectCollisions = false;
                rb.velocity = Vector3.zero;
                xRaw = 0;
                yRaw = 0;
                StartLerping();
                landingPosition = new Vector3(transform.position.x, landingChecker.pointA, transform.position.z);
            }

            // Drops 0.02 per physics step until the root is within one unit above pointA; starting
            // three units above the hit, that takes 100 steps.
            if(transform.position.y > landingChecker.pointA + 1f){
                transform.position -= new Vector3(0f, 0.02f, 0f);
            }
            else{
                landingFinished = true;
                mySun = GameObject.Find("Sun");
                mySun.GetComponent<Light>().shadows = LightShadows.Soft;

                Instantiate(landingEventStarter);
            }
        }

        // percentageComplete grows past 1 and Quaternion.Lerp clamps it; with timeTakenDuringLerp
        // 0.1, a step 0.05 s after the start sits halfway.
        if (_isLerping)
        {
            //time since the lerp started
            float timeSinceStarted = Time.time - _timeStartedLerping;

            //We calculate where we should be when
            //t% of the total time passed
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            //Now we actually start the lerp
            airshipModel.localRotation = Quaternion.Lerp(startRotation, endRotation, percentageComplete);

            // If the stick is centred during a lerp, the target switches to level, so the model
            // eases back to upright from where this lerp began.
            if(xRaw == 0 && yRaw == 0){
                endRotation = Quaternion.identity;
            }

            //When t = 1 that means the lerp is complete, so we set
            //our boolean to false and snap to the end rotation
            if (percentageComplete >= 1.0f)
            {
                _isLerping = false;
                Invoke("SetDelayBool", delayTime);
                airshipModel.localRotation = endRotation;
            }
        }
    }

	void Update () {

        // Once landingOK is set, input and movement stop and the landing branch in FixedUpdate is
        // in control.
        if(!landingChecker.landingOK){

            //get the axes input
            xRaw = LanvaNex.GetAxisInt("HorizontalAxis");
            yRaw = LanvaNex.GetAxisInt("VerticalAxis");

            //This is a block that smooths the rotation lerping between turning and stabilizing.
            //Rewired's vector true gives -1, 0 and 1 values, so we start the lerp any time we move the joystick up or down, and we don't repeat that process to make it smooth. This system can definitely be improved, but it works pretty well as is.

            if(xRaw != 0 && xAxisBool == false){
                StartLerping();
                lerpBool = true;
                xAxisBool = true;
            }

            if(yRaw != 0 && yAxisBool == false){
                StartLerping();
                lerpBool = true;
                yAxisBool = true;
            }

            if(lerpBool){
                // Releasing either held axis lerps toward the remaining input and clears both
                // flags, so an axis that is still held starts one more lerp on the next frame.
                if(xRaw == 0 && xAxisBool == true){
                    StartLerping();
                    lerpBool = false;
                    yAxisBool = false;
                    xAxisBool = false;
                }
                else if(yRaw == 0 && yAxisBool == true){
                    StartLerping();
                    lerpBool = false;
                    yAxisBool = false;
                    xAxisBool = false;
                }
            }

            // Steering or climbing slows forward flight to slowSpeed; with the defaults that is
            // 1.5 instead of 2.
            if(xRaw != 0 || yRaw != 0){
                currentSpeed = slowSpeed;
            }
            else{
                currentSpeed = fastSpeed;
            }

            //If we are on the right or left edge of the joystick, add torque on that axis. We clamp the angular velocity to "pivot" the ship while turning
            //while still allowing it to fly straight up or down. 
            if(xRaw == -1){
                // Adds a unit yaw impulse each frame and then caps angular speed at turnSpeed;
                // centring the stick zeroes spin on that same frame.
                rb.AddTorque(0f, -1f, 0f, ForceMode.Impulse);
                rb.angularVelocity = Vector3.ClampMagnitude(rb.angularVelocity, turnSpeed);
            }
            else if(xRaw == 1){
                rb.AddTorque(0f, 1f, 0f, ForceMode.Impulse);
                rb.angularVelocity = Vector3.ClampMagnitude(rb.angularVelocity, turnSpeed);
            }
            else if(xRaw == 0){
                rb.angularVelocity = Vector3.zero;
            }

            //This is the logic for moving forward
            if(LanvaNex.GetButton("Jump") || LanvaNex.GetButton("Slap")){
                // Velocity is set each frame, not added to, so releasing Jump and Slap stops
                // forward travel at once.
                rb.velocity = transform.forward * currentSpeed;
            }
            else{
                rb.velocity = Vector3.zero;
            }

            //Sets the max vertical velocity based on where the stick is pointing vertically
            if (xRaw == 0){
                
                // yRaw -1 climbs and 1 descends; this vertical part is added on top of the forward
                // velocity just set.
                if(yRaw == -1){
                    rb.velocity += new Vector3(0f, upwardSpeed, 0f);
                }
                else if (yRaw == 1){
                    rb.velocity += new Vector3(0f, -downwardSpeed, 0f);
                }
            }

            //This is the logic to reduce the max possible vertical speed while turning
            if (xRaw != 0){
                
                // While turning, climbing and descending run at half rate, so an upwardSpeed of 1
                // gives 0.5.
                if(yRaw == -1){
                    rb.velocity += new Vector3(0f, upwardSpeed/2f, 0f);
                }
                else if (yRaw == 1){
                    rb.velocity += new Vector3(0f, -downwardSpeed/2f, 0f);
                }
            }

            //if not accelerating or steering start floating in the air
            if(xRaw == 0 && yRaw == 0 && !LanvaNex.GetButton("Jump") && !LanvaNex.GetButton("Slap")){
                // The model bobs only while there is no stick input and no forward button.
                airshipModel.GetComponent<Non_RB_PositionOscillate>().enabled = true;
            }
            else{
                airshipModel.GetComponent<Non_RB_PositionOscillate>().enabled = false;
            }

            if(transform.position.y > maxAltitude){
                // Any frame that goes over the ceiling snaps the root back to it.
                transform.position = new Vector3(transform.position.x, maxAltitude, transform.position.z);
                if(!showingText){
                    ShowMaxAltText();
                }
            }
        }
	}
}
