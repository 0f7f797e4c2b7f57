/*
 * Slides a push wall between five preset transforms when Accept is pressed while a collider named
 * FrontRayCastOrigin is inside this object's trigger. Which of two standing spots reports the
 * player picks the move. From the first spot the wall goes to position 5. From the second it goes
 * back toward position 1, stopping earlier depending on where two other push walls are kept in
 * their static position classes. Its own position is kept in a static int, read in Start and
 * written after each move, and the slide is a lerp in FixedUpdate.
 */
using UnityEngine;

public class Dungeon_WallPush_Script : MonoBehaviour
{
    private float distanceBetweenPositions;
    public GameObject playerPosition_1;
    public GameObject playerPosition_2;
    [SerializeField] private bool playerIsAtPosition_1;
    [SerializeField] private bool playerIsAtPosition_2;
    [SerializeField] private int currentPosition;
    private Animator anim;
    /// <summary>
    /// Seconds per world unit; StartLerping multiplies it by the distance, so 2 s per unit over 10
    /// units takes 20 s.
    /// </summary>
    [SerializeField] private float initialTimeTakenDuringLerp;
    public float timeTakenDuringLerp = 2f;

    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private bool _isLerping;
    private float _timeStartedLerping;

    private bool playerInRange;
    private bool wallTriggered;

    public Transform position1;
    public Transform position2;
    public Transform position3;
    public Transform position4;
    public Transform position5;

    GameObject myDungeonWalker;

    // Start is called before the first frame update
    void Start()
    {
        initialTimeTakenDuringLerp = timeTakenDuringLerp;
        myDungeonWalker = GameObject.Find("DungeonWalker");
        // 0 means no position stored yet; it becomes 1 and the wall is placed at position1. A
        // stored 1 leaves the wall where the scene put it, while 2 to 5 move it to that transform.
        currentPosition = PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int;

        if (currentPosition == 0)
        {
            currentPosition = 1;
            transform.position = position1.position;
        }
        else if (currentPosition == 2)
        {
            transform.position = position2.position;
        }
        else if (currentPosition == 3)
        {
            transform.position = position3.position;
        }
        else if (currentPosition == 4)
        {
            transform.position = position4.position;
        }
        else if (currentPosition == 5)
        {
            transform.position = position5.position;
        }

        // Writes the result back so a first visit stores 1 instead of 0.
        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
    }

    /// <summary>
    /// Must be called after both endpoints are set, because the duration comes from the distance
    /// between them.
    /// </summary>
    void StartLerping()
    {
        distanceBetweenPositions = (_startPosition - _endPosition).magnitude;
        timeTakenDuringLerp = distanceBetweenPositions * initialTimeTakenDuringLerp;
        _isLerping = true;
        _timeStartedLerping = Time.time;
    }

    // Update is called once per frame
    void Update()
    {

        // Ignored while the wall is moving, so a press cannot start a second lerp from a mid-slide
        // position.
        if (Input.GetButtonDown("Accept") && !_isLerping && playerInRange)
        {
            //case1
            if (playerPosition_1.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition)
            {
                Debug.Log("playerIsAtPosition_1");

                // Each branch sets currentPosition to 5, so of the later checks in this chain only
                // the last one still matches, and it just returns.
                if (currentPosition == 1)
                {
                    _startPosition = position1.transform.position;
                    _endPosition = position5.transform.position;
                    StartLerping();
                    currentPosition = 5;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                if (currentPosition == 2)
                {
                    _startPosition = position2.transform.position;
                    _endPosition = position5.transform.position;
                    StartLerping();
                    currentPosition = 5;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                if (currentPosition == 3)
                {
                    _startPosition = position3.transform.position;
                    _endPosition = position5.transform.position;
                    StartLerping();
                    currentPosition = 5;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                if (currentPosition == 4)
                {
                    _startPosition = position4.transform.position;
                    _endPosition = position5.transform.position;
                    StartLerping();
                    currentPosition = 5;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                if (currentPosition == 5)
                {
                    return;
                }
            }

            //case2
            else if (playerPosition_2.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition)
            {
                Debug.Log("playerIsAtPosition_2");
                // Targets from this spot are always lower than the current position, and the
                // checks run in rising order, so at most one move fires per press.
                if (currentPosition == 1)
                {
                    return;
                }

                // From 2, the wall stays put while wall 2 is at its position 2, and otherwise goes
                // back to 1.
                if (currentPosition == 2)
                {
                    if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 2)
                    {
                        return;
                    }
                    _startPosition = position2.transform.position;
                    _endPosition = position1.transform.position;
                    StartLerping();
                    currentPosition = 1;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                if (currentPosition == 3)
                {
                    if (PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int == 3)
                    {
                        return;
                    }
                    _startPosition = position3.transform.position;
                    _endPosition = position1.transform.position;
                    StartLerping();
                    currentPosition = 1;
                    PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                }

                // From 4: blocked if wall 3 is at 3, otherwise it stops at 3 or 2 when wall 2 is
                // there, or goes back to 1.
                if (currentPosition == 4)
                {
                    if (PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int == 3)
                    {
                        return;
                    }
                    else if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 3)
                    {
                        _startPosition = position4.transform.position;
                        _endPosition = position3.transform.position;
                        StartLerping();
                        currentPosition = 3;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                    else if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 2)
                    {
                        _startPosition = position4.transform.position;
                        _endPosition = position2.transform.position;
                        StartLerping();
                        currentPosition = 2;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                    else
                    {
                        _startPosition = position4.transform.position;
                        _endPosition = position1.transform.position;
                        StartLerping();
                        currentPosition = 1;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                }

                // From 5, the nearest blocker wins. Wall 3 at 2 or 3 stops it at 4, then wall 2 at
                // 3 stops it at 3, and wall 2 at 2 at 2, else it returns to 1. For example, with
                // wall 3 at 1 and wall 2 at 3, it slides from 5 to 3.
                if (currentPosition == 5)
                {
                    if ((PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int == 2) || (PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int == 3))
                    {
                        _startPosition = position5.transform.position;
                        _endPosition = position4.transform.position;
                        StartLerping();
                        currentPosition = 4;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                    else if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 3)
                    {
                        _startPosition = position5.transform.position;
                        _endPosition = position3.transform.position;
                        StartLerping();
                        currentPosition = 3;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                    else if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 2)
                    {
                        _startPosition = position5.transform.position;
                        _endPosition = position2.transform.position;
                        StartLerping();
                        currentPosition = 2;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                    else
                    {
                        _startPosition = position5.transform.position;
                        _endPosition = position1.transform.position;
                        StartLerping();
                        currentPosition = 1;
                        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = currentPosition;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Time.time can push the fraction past 1; Vector3.Lerp clamps it, and the final snap puts the
    /// wall exactly on its target.
    /// </summary>
    private void FixedUpdate()
    {
        //lerps the gameobject between two positions
        if (_isLerping)
        {
            var timeSinceStarted = Time.time - _timeStartedLerping;
            var percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            transform.position = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);

            if (percentageComplete >= 1.0f)
            {
                _isLerping = false;
                transform.position = _endPosition;
            }
        }
    }

    /// <summary>
    /// Range depends only on the entering collider's name; the standing-spot checks in Update then
    /// decide which way the wall moves.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "FrontRayCastOrigin")
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "FrontRayCastOrigin")
        {
            playerInRange = false;
        }
    }
}
