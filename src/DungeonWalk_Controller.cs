/*
 * Moves the player through a grid dungeon one fixed step or quarter turn at a time. Update turns
 * axis input into a move, and FixedUpdate animates it as a timed lerp. Before a step, a 3-unit
 * raycast from the matching origin reads the DungeonNode_Data of the target node. Its nodeMode
 * picks a full step, a half step that bounces back, a ramp climb or descent, or a two-stage fall
 * that may end in a teleport. delayBool locks out input from the start of a move until
 * SetDelayBool runs after it ends, and each finished move stores the position in an ORK game
 * variable.
 */
using UnityEngine;
using Rewired;
using ORKFramework;

public class DungeonWalk_Controller : MonoBehaviour
{
    /// <summary>
    /// Both are refreshed by the last node check from the hit node's isTeleporterNode and
    /// teleportCoordinates, and are read when a move or fall finishes.
    /// </summary>
    bool isTeleporting;
    Vector3 positionToTeleportTo;
    public Vector3 initialPosition;
    /// <summary>
    /// Grid step in world units; the bounce moves use initialDistanceToMove / 2, which is integer
    /// division, so 5 / 2 gives a 2-unit half step.
    /// </summary>
    private int distanceToMove = 5;
    /// <summary>
    /// Added to the vertical part of ramp moves, so with a 5-unit step the player rises or drops 5
    /// + 1 = 6 units.
    /// </summary>
    private float ladderHeight = 1f;
    /// <summary>
    /// Multiplied by direction (+1 or -1) in StartLerping, so a right turn is +90 degrees about
    /// local Y and a left turn -90.
    /// </summary>
    private int degreesToRotate = 90;
    /// <summary>
    /// Pause after a move ends before input is accepted again; StartLerping sets it to 0 while
    /// running and restores it from initialdelayTime otherwise.
    /// </summary>
    public float delayTime = 0.1f;
    private float initialdelayTime;
    /// <summary>
    /// Baseline copies taken in Start; running, falling and the half step all derive their values
    /// from these rather than from the fields they overwrite.
    /// </summary>
    [SerializeField] private float initialTimeTakenDuringLerp;
    private int initialDistanceToMove;
    public float timeTakenDuringLerp = 0.1f;

    /// <summary>
    /// Lerp state written by StartLerping, the fall logic and flipPositions, and read each physics
    /// step by FixedUpdate.
    /// </summary>
    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private bool _isLerping;
    private float _timeStartedLerping;

    [SerializeField] public Transform frontRayCastOrigin;
    [SerializeField] public Transform backRayCastOrigin;
    [SerializeField] public Transform rightRayCastOrigin;
    [SerializeField] public Transform leftRayCastOrigin;
    private int xRaw;
    private int yRaw;
    public LayerMask myLayerMask;

    /// <summary>
    /// Mode of the node last seen in each direction; a ray that hits nothing sets it to 1, so the
    /// move is handled like a wall or refused.
    /// </summary>
    private int currentNodeMode;
    private int currentNodeMode_Back;
    private int currentNodeMode_Right;
    private int currentNodeMode_Left;

    /// <summary>
    /// Temporary holder used by flipPositions to swap the two lerp endpoints.
    /// </summary>
    private Vector3 savedEndPosition;

    private Quaternion startRotation;
    private Quaternion endRotation;
    private Vector3 eulerThinger;

    private bool isRotating;
    private bool delayBool;
    private int direction;
    private bool isAscending;
    private bool isDescending;
    private bool isBeginningFallSequence;
    private bool isFalling;
    private bool teleportCompleted;
    private bool isBeginningClimbSequence;
    private bool isStrafingRight;
    private bool isStrafingLeft;

    public GameObject myFadeIn;
    public GameObject myFadeOut;

    Dungeon_FourthWallPush_Script fourthWallScript;
    Dungeon_FifthWallPush_Script fifthWallScript;
    Dungeon_Switch_AirshipRise airshipSwitchScript;
    /// <summary>
    /// Drop height copied from a fall node's distanceToFall; a fall that ends in a teleport drops
    /// twice this far at the destination.
    /// </summary>
    private float myFallDistance;
    /// <summary>
    /// Height above the saved position from which the scene-start fall begins.
    /// </summary>
    private float myInitialFallDistance = 40f;
    /// <summary>
    /// When set, Start forces the scene-start fall by writing the ORK flag that triggers it.
    /// </summary>
    public bool testingInitialFall;
    /// <summary>
    /// Compared with the player's current y on a ramp node: a larger value means climb, otherwise
    /// descend.
    /// </summary>
    private float currentRampNodeMiddleHeight;
    // Start is called before the first frame update
    void Start()
    {
        // The flag is static, so it keeps its value across scene loads; clearing it here keeps
        // forward input from being refused on entry, since Update blocks forward moves while it is
        // true.
        Dungeon_SecretDoor_Script.dungeonWallMeltingBool = false;

        // Found by name once; Update reads these three scripts every frame to freeze movement, so
        // the named objects must exist in the scene.
        airshipSwitchScript = GameObject.Find("AirshipSwitch").GetComponent<Dungeon_Switch_AirshipRise>();
        fourthWallScript = GameObject.Find("PushWall_Root").GetComponent<Dungeon_FourthWallPush_Script>();
        fifthWallScript = GameObject.Find("PushWall_5_Root").GetComponent<Dungeon_FifthWallPush_Script>();
          
        //set initial position on gamevariables if its not already initialized
        if (!ORK.Game.Variables.GetBool("ORK_DungeonPlayerPositionInitialized"))
        {
            // Only when the flag is unset is initialPosition applied and stored; on later entries
            // the transform keeps the position it already has.
            ORK.Game.Variables.Set("ORK_DungeonPlayerPositionInitialized", true);
            transform.position = initialPosition;
            ORK.Game.Variables.Set("Dungeon_PlayerPosition_GameVariable", transform.position);
            Debug.Log("dungeon position initialized");
        }


        // Baselines must be captured before the first StartLerping call, which the initial fall
        // below may make.
        initialTimeTakenDuringLerp = timeTakenDuringLerp;
        initialDistanceToMove = distanceToMove;
        initialdelayTime = delayTime;

        if (testingInitialFall)
        {
            ORK.Game.Variables.Set("Dungeon_IsInitiallyFalling", true);
        }

        // Scene-start fall: the player is raised 40 units and lerped back down over 5 seconds.
        // direction is still 0 here, so StartLerping leaves these endpoints alone. Because
        // isFalling is true, StartLerping takes its second branch and clears the ORK flag, so the
        // fall happens once. The falling branch in FixedUpdate then ends it.
        if (ORK.Game.Variables.GetBool("Dungeon_IsInitiallyFalling"))
        {
            Debug.Log("isBeginningInitialFallSequence_Stuff");
            isFalling = true;
            timeTakenDuringLerp = 5f;
            transform.position = new Vector3(transform.position.x, transform.position.y + myInitialFallDistance, transform.position.z);
            _startPosition = this.transform.position;
            _endPosition = new Vector3(transform.position.x, transform.position.y - myInitialFallDistance, transform.position.z);
            StartLerping();
        }
    }

    /// <summary>
    /// Chooses the lerp duration, starts the timer and computes the target from direction and the
    /// move flags. While the run button is held, and not falling, the delay drops to 0 and the time
    /// shrinks. With baseline 0.1 s, a forward or back step takes 0.05 s and a strafe about 0.067
    /// s. A turn only sets the start and end rotations.
    /// </summary>
    void StartLerping()
    {

        if (LanvaNex.GetRunButton_NoJoystickCheck() && !isFalling)
        {
            delayTime = 0;

            if (!isStrafingLeft && !isStrafingRight)
            {
                timeTakenDuringLerp = initialTimeTakenDuringLerp / 2;
            }
            else
            {
                timeTakenDuringLerp = initialTimeTakenDuringLerp / 1.5f;
            }
            
        }
        else if (ORK.Game.Variables.GetBool("Dungeon_IsInitiallyFalling"))
        {
            timeTakenDuringLerp = 5f;
            ORK.Game.Variables.Set("Dungeon_IsInitiallyFalling", false);
        }
        else
        {
            timeTakenDuringLerp = initialTimeTakenDuringLerp;
            delayTime = initialdelayTime;
        }

        // Set here as well as by callers, so every move, including the initial fall, locks input
        // until SetDelayBool clears it.
        delayBool = true;
        _isLerping = true;
        _timeStartedLerping = Time.time;

        //walk normally
        if (!isRotating && direction == 1)
        {
            // Forward on a ramp lerps straight up or down by distanceToMove + ladderHeight, with
            // no forward part; with 5 and 1, that is 6 units.
            _startPosition = this.transform.position;

            if (isAscending)
            {
                _endPosition = this.transform.position + (this.transform.up * (distanceToMove + ladderHeight));
            }
            else if (isDescending)
            {
                _endPosition = this.transform.position - (this.transform.up * (distanceToMove + ladderHeight));
            }
            else if (isStrafingRight)
            {
                _endPosition = this.transform.position + (this.transform.right * distanceToMove);
            }
            else if (isStrafingLeft)
            {
                _endPosition = this.transform.position - (this.transform.right * distanceToMove);
            }
            else
            {
                _endPosition = this.transform.position + (this.transform.forward * distanceToMove);
            }
        }

        //or walking backwards
        else if (!isRotating && direction == -1 )
        {
            // Backward on a ramp combines 5 units along -forward with 6 units up or down;
            // otherwise only the 5 units back.
            if (isAscending)
            {
                _startPosition = this.transform.position;
                _endPosition = this.transform.position + (((this.transform.forward * distanceToMove) * -1) + (this.transform.up * (distanceToMove + ladderHeight)));
            }
            else if (isDescending)
            {
                _startPosition = this.transform.position;
                _endPosition = this.transform.position + (((this.transform.forward * distanceToMove) * -1) - (this.transform.up * (distanceToMove + ladderHeight)));
            }
            else
            {
                _startPosition = this.transform.position;
                _endPosition = this.transform.position + ((this.transform.forward * distanceToMove) * -1);
            }
        }


        // Turns keep the baseline delay whatever the run state, and only these rotation targets
        // are set; the position endpoints keep their old values.
        if (isRotating)
        {
            delayTime = initialdelayTime;
            startRotation = this.transform.rotation;
            endRotation = this.transform.rotation * Quaternion.Euler(0, degreesToRotate * direction, 0);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // get the horizontal and vertical axes.
        xRaw = LanvaNex.GetAxisInt("HorizontalAxis");

        // Diagonal input, with both axes nonzero, matches none of the four branches below and is
        // ignored.
        yRaw = LanvaNex.GetAxisInt("VerticalAxis");

        // No input is processed while either push wall is sliding or the airship switch has fired,
        // so the player cannot move with them.
        if((fourthWallScript._isLerping) || (fifthWallScript._isLerping) || airshipSwitchScript.airshipTriggered)
        {
            return;
        }

        // Movement is suspended while any ORK menu is open.
        if (!ORK.Menu.AnyMenu)
        {
            if ((xRaw == 0) && (yRaw == 1) && (delayBool == false) && (Dungeon_SecretDoor_Script.dungeonWallMeltingBool == false))
            {
                // Refreshes currentNodeMode and, for ramp and fall nodes, their height or drop,
                // plus the teleport data used when the move ends.
                checkDungeonNode();
                if (currentNodeMode == 0)
                {
                    distanceToMove = initialDistanceToMove;
                    direction = 1;
                    isRotating = false;
                    delayBool = true;
                    StartLerping();
                }

                else if((currentNodeMode == 1) || (currentNodeMode == 2) || (currentNodeMode == 3) || (currentNodeMode == 5) || (currentNodeMode == 6))  //if node is a wall node or floor hole or lever or spawn node
                {
                    direction = 1; //forward
                    isRotating = false;
                    delayBool = true;
    
                    // Bounce for blocked or interactive nodes: a half step is started, and
                    // flipPositions swaps the endpoints halfway through. With a 2-unit half step
                    // and 0.1 s, the swap comes at 0.05 s at 1 unit out. Lerp(oldEnd, oldStart,
                    // 0.5) is also 1 unit, so motion stays continuous and ends back on the
                    // starting spot. Modes with no branch here, such as 8 and above, leave the
                    // player in place.
                    distanceToMove = initialDistanceToMove / 2;
                    StartLerping();
                    Invoke("flipPositions", timeTakenDuringLerp / 2);
                }

                else if(currentNodeMode == 4) //if node is a ramp node
                {
                    // Above the middle height the ramp is climbed, at or below it descended; the
                    // flag is cleared when the move completes.
                    if(currentRampNodeMiddleHeight > this.transform.position.y)
                    {
                        isAscending = true;
                        distanceToMove = initialDistanceToMove;
                        direction = 1; //forward
                        isRotating = false;
                        delayBool = true;
                        StartLerping();
                    }
                    else
                    {
                        isDescending = true;
                        distanceToMove = initialDistanceToMove;
                        direction = 1; //forward
                        isRotating = false;
                        delayBool = true;
                        StartLerping();
                    }

                }

                else if (currentNodeMode == 7) //if node is the fall node
                {
                    // Step onto the fall node normally; when that lerp finishes, FixedUpdate sees
                    // isBeginningFallSequence and starts the drop.
                    isBeginningFallSequence = true;
                    distanceToMove = initialDistanceToMove;
                    direction = 1; //forward
                    isRotating = false;
                    delayBool = true;
                    StartLerping();
                }


            }

            // Backward mirrors the forward cases using the node behind, with direction -1 read by
            // StartLerping.
            if ((xRaw == 0) && (yRaw == -1) && (delayBool == false)) //move backwards
            {
                checkDungeonNode_Back();
                if (currentNodeMode_Back == 0)
                {
                    distanceToMove = initialDistanceToMove;
                    direction = -1;
                    isRotating = false;
                    delayBool = true;
                    StartLerping();
                }
                else if ((currentNodeMode_Back == 1) || (currentNodeMode_Back == 2) || (currentNodeMode_Back == 3) || (currentNodeMode_Back == 5) || (currentNodeMode_Back == 6))  //if node is a wall node or floor hole or lever
                {
                    direction = -1;
                    isRotating = false;
                    delayBool = true;

                    distanceToMove = initialDistanceToMove / 2;
                    StartLerping();
                    Invoke("flipPositions", timeTakenDuringLerp / 2);

                }

                else if (currentNodeMode_Back == 4) //if node is a ramp node
                {
                    if (currentRampNodeMiddleHeight > this.transform.position.y)
                    {
                        isAscending = true;
                        distanceToMove = initialDistanceToMove;
                        direction = -1;
                        isRotating = false;
                        delayBool = true;
                        StartLerping();
                    }
                    else
                    {
                        isDescending = true;
                        distanceToMove = initialDistanceToMove;
                        direction = -1;
                        isRotating = false;
                        delayBool = true;
                        StartLerping();
                    }

                }
                else if (currentNodeMode_Back == 7) //if node is the fall node
                {
                    isBeginningFallSequence = true;
                    distanceToMove = initialDistanceToMove;
                    direction = -1;
                    isRotating = false;
                    delayBool = true;
                    StartLerping();
                }



            }

            // With the run button held, a sideways step is made only onto a mode 0 node, and
            // anything else is refused. Without it, the input becomes a right turn, with no
            // raycast.
            if ((xRaw == 1) && (yRaw == 0) && (delayBool == false))  //strafe right
            {
                if (LanvaNex.GetRunButton_NoJoystickCheck())
                {
                    checkDungeonNode_Right();
                    if (currentNodeMode_Right == 0)
                    {
                        distanceToMove = initialDistanceToMove;
                        direction = 1;
                        isRotating = false;
                        isStrafingRight = true;
                        delayBool = true;
                        StartLerping();
                    }
                }

                else
                {
                    isRotating = true;
                    direction = 1; //right
                    delayBool = true;
                    StartLerping();
                }

            }

            // Mirror of the right case: a left strafe uses direction 1 with isStrafingLeft, while
            // a left turn uses direction -1.
            if ((xRaw == -1) && (yRaw == 0) && (delayBool == false)) //strafe left
            {
                if (LanvaNex.GetRunButton_NoJoystickCheck())
                {
                    checkDungeonNode_Left();
                    if (currentNodeMode_Left == 0)
                    {
                        distanceToMove = initialDistanceToMove;
                        direction = 1;
                        isRotating = false;
                        isStrafingLeft = true;
                        delayBool = true;
                        StartLerping();
                    }
                }

                else
                {
                    isRotating = true;
                    direction = -1; //left
                    delayBool = true;
                    StartLerping();
                }

            }
        }

    }


    /// <summary>
    /// Swaps the endpoints without restarting the timer, so the lerp continues from the same
    /// fraction back toward the original position.
    /// </summary>
    void flipPositions()
    {
        savedEndPosition = _endPosition;
        _endPosition = _startPosition;
        _startPosition = savedEndPosition;
    }

    /// <summary>
    /// Uses Time.time rather than fixed time, so the fraction can pass 1 between steps.
    /// Vector3.Lerp clamps it, and the completion branch snaps to the exact target.
    /// </summary>
    private void FixedUpdate()
    {
        //lerps the gameobject between two positions
        if (_isLerping & !isRotating )
        {
            var timeSinceStarted = Time.time - _timeStartedLerping;
            var percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            transform.position = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);

            if (percentageComplete >= 1.0f)
            {
                
                // Three ways a position lerp can finish: the drop of a fall, a normal step, or the
                // step onto a fall node that starts the drop.
                if (isFalling)
                {
                   
                  // A teleport fall finishes twice. The first finish moves the player above
                  // teleportCoordinates by twice the fall distance and starts a second drop
                  // lasting baseline × 2 × distance; a distance of 6 with 0.1 s gives 12 units in
                  // 1.2 s. The second finish clears all fall state and saves the position.
                  if (isTeleporting)
                  {
                    //teleport routine
                        if (!teleportCompleted)
                        {
                            myFadeIn.SetActive(true);
                            myFadeOut.SetActive(false);
                            transform.position = new Vector3(positionToTeleportTo.x, positionToTeleportTo.y + (myFallDistance * 2), positionToTeleportTo.z);
                            timeTakenDuringLerp = (initialTimeTakenDuringLerp) * (myFallDistance * 2);
                            _startPosition = this.transform.position;
                            _endPosition = new Vector3(transform.position.x, transform.position.y - (myFallDistance * 2), transform.position.z);
                            _timeStartedLerping = Time.time;
                            teleportCompleted = true;
                            Debug.Log("Teleport Completed");
                        }
                        else
                        {
                            myFadeIn.SetActive(false);
                            myFadeOut.SetActive(false);
                            isTeleporting = false;
                            isBeginningFallSequence = false;
                            _isLerping = false;
                            isFalling = false;
                            teleportCompleted = false;
                            Invoke("SetDelayBool", delayTime);
                            transform.position = _endPosition;
                            Debug.Log("Fall After Teleport Completed");
                            ORK.Game.Variables.Set("Dungeon_PlayerPosition_GameVariable", transform.position);
                        }
                  }
                  else
                  {
                        // Ends a fall that has no teleport, including the scene-start fall: input
                        // unlocks after delayTime and the landing spot is saved.
                        _isLerping = false;
                        isFalling = false;
                        Invoke("SetDelayBool", delayTime);
                        transform.position = _endPosition;
                        Debug.Log("Error1");
                        ORK.Game.Variables.Set("Dungeon_PlayerPosition_GameVariable", transform.position);
                    }

                }

                else if (!isBeginningFallSequence)
                {
                    // Normal step end: the one-move flags are cleared so the next StartLerping
                    // defaults to a plain forward step. A teleporter target sends the player to
                    // its coordinates instead of the lerp end.
                    isStrafingLeft = false;
                    isStrafingRight = false;
                    isDescending = false;
                    isAscending = false;
                    _isLerping = false;
                    Invoke("SetDelayBool", delayTime);

                    if (isTeleporting)
                    {
                        transform.position = positionToTeleportTo;
                    }
                    else
                    {
                        transform.position = _endPosition;
                    }
                    
                    ORK.Game.Variables.Set("Dungeon_PlayerPosition_GameVariable", transform.position);
                }

                else if (isBeginningFallSequence)
                {
                    // The step onto the fall node is done; the fade-out starts only if the node
                    // teleports. The drop is myFallDistance units over baseline × distance
                    // seconds, so 6 units at 0.1 s takes 0.6 s, and the timer restarts for it.
                    if (isTeleporting)
                    {
                        myFadeOut.SetActive(true);
                    }

                    isBeginningFallSequence = false;
                    isFalling = true;
                    Debug.Log("isBeginningFallSequence_Stuff");
                    timeTakenDuringLerp = initialTimeTakenDuringLerp * myFallDistance;
                    _startPosition = this.transform.position;
                    _endPosition = new Vector3(transform.position.x, transform.position.y - myFallDistance, transform.position.z);
                    _timeStartedLerping = Time.time;
                }
            }
        }

        // Turns lerp the rotation the same way; snapping to endRotation at the end keeps repeated
        // turns on exact 90-degree steps.
        if (_isLerping && isRotating)
        {
            var timeSinceStarted = Time.time - _timeStartedLerping;
            var percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            transform.rotation = Quaternion.Lerp(startRotation, endRotation, percentageComplete);

            if (percentageComplete >= 1.0f)
            {
                _isLerping = false;
                Invoke("SetDelayBool", delayTime);
                transform.rotation = endRotation;
                // The position is saved after a turn too, though only the rotation changed.
                ORK.Game.Variables.Set("Dungeon_PlayerPosition_GameVariable", transform.position);
            }
        }
    }

    /// <summary>
    /// Invoked after delayTime by every completion branch; clearing delayBool is what lets Update
    /// accept the next input.
    /// </summary>
    void SetDelayBool()
    {
        delayBool = false;
    }

    /// <summary>
    /// Casts 3 units along the facing from frontRayCastOrigin, limited to myLayerMask. A hit on an
    /// object without DungeonNode_Data leaves the previous currentNodeMode unchanged, and a miss
    /// sets 1, so open space is treated like a wall bump. Ramp height and fall distance are copied
    /// only for modes 4 and 7.
    /// </summary>
    void checkDungeonNode()
    {
        RaycastHit hit;
        Vector3 theDirection = transform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(frontRayCastOrigin.position, theDirection, out hit, 3f, myLayerMask))
        {
            DungeonNode_Data dungeonNode = hit.collider.gameObject.GetComponent<DungeonNode_Data>();
            
            if (dungeonNode)
            {
                currentNodeMode = hit.collider.gameObject.GetComponent<DungeonNode_Data>().nodeMode;

                if (currentNodeMode == 4)
                {
                    currentRampNodeMiddleHeight = hit.collider.gameObject.GetComponent<DungeonNode_Data>().rampNodeMiddleHeight;
                }
                if (currentNodeMode == 7)
                {
                    myFallDistance = hit.collider.gameObject.GetComponent<DungeonNode_Data>().distanceToFall;
                }


                // Overwritten on every hit node, so a node that is not a teleporter clears a
                // teleport flag left by an earlier check.
                isTeleporting = hit.collider.gameObject.GetComponent<DungeonNode_Data>().isTeleporterNode;
                if (isTeleporting)
                {
                    positionToTeleportTo = hit.collider.gameObject.GetComponent<DungeonNode_Data>().teleportCoordinates;
                }
            }
        }
        else
        {
            currentNodeMode = 1;
        }

    }

    /// <summary>
    /// Same as checkDungeonNode along the local back direction from backRayCastOrigin, writing
    /// currentNodeMode_Back.
    /// </summary>
    void checkDungeonNode_Back()
    {
        RaycastHit hit;

        Vector3 theDirection = transform.TransformDirection(Vector3.back);
        if (Physics.Raycast(backRayCastOrigin.position, theDirection, out hit, 3f, myLayerMask))
        {
            currentNodeMode_Back = hit.collider.gameObject.GetComponent<DungeonNode_Data>().nodeMode;
            if (currentNodeMode_Back == 4)
            {
                currentRampNodeMiddleHeight = hit.collider.gameObject.GetComponent<DungeonNode_Data>().rampNodeMiddleHeight;
            }
            if (currentNodeMode_Back == 7)
            {
                myFallDistance = hit.collider.gameObject.GetComponent<DungeonNode_Data>().distanceToFall;
            }




            isTeleporting = hit.collider.gameObject.GetComponent<DungeonNode_Data>().isTeleporterNode;
            if (isTeleporting)
            {
                positionToTeleportTo = hit.collider.gameObject.GetComponent<DungeonNode_Data>().teleportCoordinates;
            }
        }
        else
        {
            currentNodeMode_Back = 1;
        }

    }

    /// <summary>
    /// Sideways checks read only the mode and teleport data, because strafing accepts mode 0 alone;
    /// a miss sets 1, which refuses the strafe.
    /// </summary>
    void checkDungeonNode_Right()
    {
        RaycastHit hit;

        Vector3 theDirection = transform.TransformDirection(Vector3.right);
        if (Physics.Raycast(rightRayCastOrigin.position, theDirection, out hit, 3f, myLayerMask))
        {
            currentNodeMode_Right = hit.collider.gameObject.GetComponent<DungeonNode_Data>().nodeMode;
            

            Debug.Log(currentNodeMode_Right);


            isTeleporting = hit.collider.gameObject.GetComponent<DungeonNode_Data>().isTeleporterNode;
            if (isTeleporting)
            {
                positionToTeleportTo = hit.collider.gameObject.GetComponent<DungeonNode_Data>().teleportCoordinates;
            }
        }
        else
        {
            currentNodeMode_Right = 1;
            Debug.Log("RightNodeNotDetected");
        }
    }

    /// <summary>
    /// Mirror of checkDungeonNode_Right along the local left direction from leftRayCastOrigin.
    /// </summary>
    void checkDungeonNode_Left()
    {
        RaycastHit hit;
        Vector3 theDirection = transform.TransformDirection(Vector3.left);
        if (Physics.Raycast(leftRayCastOrigin.position, theDirection, out hit, 3f, myLayerMask))
        {
            currentNodeMode_Left = hit.collider.gameObject.GetComponent<DungeonNode_Data>().nodeMode;


            isTeleporting = hit.collider.gameObject.GetComponent<DungeonNode_Data>().isTeleporterNode;
            if (isTeleporting)
            {
                positionToTeleportTo = hit.collider.gameObject.GetComponent<DungeonNode_Data>().teleportCoordinates;
            }
        }
        else
        {
            currentNodeMode_Left = 1;
        }

    }
}
