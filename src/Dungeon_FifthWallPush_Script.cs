/*
 * Moves a wall once, from position1 to position2, when the player presses Accept inside its
 * trigger while standing on the push spot. The wall's stop is kept in an ORK game variable so it
 * is restored when the scene starts. Update picks the move and sets both endpoints. StartLerping
 * sets the timing, and FixedUpdate slides the wall and resets the lever when the slide ends.
 */
using UnityEngine;

public class Dungeon_FifthWallPush_Script : MonoBehaviour
{
	public GameObject lever1;

	private Animator lever1Anim;
	public float timeTakenDuringLerp = 2f;
	private float distanceBetweenPositions;

	public GameObject playerPosition_1;
	
	private bool playerIsAtPosition_1 = false;
	
	public int currentPosition; //1 = position1 2=position2
	private float initialTimeTakenDuringLerp;
	private Vector3 _startPosition;
	private Vector3 _endPosition;
    public bool _isLerping;
	
	private float _timeStartedLerping;  
	private bool playerInRange;
	private bool wallTriggered; 
	public Transform position1;
	public Transform position2;
	
	void Start()
	{   
		lever1Anim = lever1.GetComponent<Animator>();
		initialTimeTakenDuringLerp = timeTakenDuringLerp;
		
		currentPosition = Mathf.RoundToInt(ORKFramework.ORK.Game.Variables.GetFloat("PushWall5_CurrentPosition_ORKVariable"));
		
		// A rounded value of 0 means the variable was never set, so the wall is placed at
		// position1 and 1 is written back. A stored 1 leaves the wall where the scene placed it.
		if (currentPosition == 0)
		{
			currentPosition = 1;
			this.transform.position = position1.position;
		}
		else if (currentPosition == 2)
		{
			this.transform.position = position2.position;
		}
		
		ORKFramework.ORK.Game.Variables.Set("PushWall5_CurrentPosition_ORKVariable",currentPosition);
	}
   
	void StartLerping()
	{
		distanceBetweenPositions = (_startPosition - _endPosition).magnitude;
		// The duration scales with distance. With the default 2 and stops 3 units apart, the slide
		// takes 6 seconds.
		timeTakenDuringLerp = distanceBetweenPositions * initialTimeTakenDuringLerp;
		_isLerping = true;
		_timeStartedLerping = Time.time;
	}

	void BeginLeverAnim()
	{
		lever1Anim.Play("New State", -1, 0f);
		lever1Anim.SetFloat("AnimNumber",1);

	}
	void UpDownLeverAnim()
	{
		lever1Anim.Play("New State", -1, 0f);
		lever1Anim.SetFloat("AnimNumber",2);

	}

    void Update()
    {
        if (LanvaNex.GetButtonDown("Accept") & _isLerping == false && playerInRange == true   && playerPosition_1.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)
  
        {
			Debug.Log("playerIsAtPosition_1");
			// Once the wall is at position2 it never moves again, and Accept only plays the
			// lever's AnimNumber 2 animation.
			if(currentPosition==2){
				if(_isLerping == false){
					UpDownLeverAnim();
				}
				return;
			}
            if (currentPosition==1){
				BeginLeverAnim();
                _startPosition = position1.position;
				_endPosition = position2.position;
				StartLerping();
				currentPosition = 2;
				ORKFramework.ORK.Game.Variables.Set("PushWall5_CurrentPosition_ORKVariable",currentPosition);


			}
           

        }



    }
	void FixedUpdate(){
		if(_isLerping){
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
			
			transform.position = Vector3.Lerp(_startPosition,_endPosition,percentageComplete);
			
			// When the elapsed fraction reaches 1, the lever goes back to AnimNumber 0, the flag
			// clears so Update accepts presses again, and the wall is set exactly on the end
			// point.
			if(percentageComplete>=1.0f){
				lever1Anim.Play("New State", -1, 0f);
				lever1Anim.SetFloat("AnimNumber",0);
				_isLerping = false;
				transform.position = _endPosition;
			}
		}
	}
    
	void OnTriggerEnter(Collider other)
	{
		// Only the collider on the object named FrontRayCastOrigin counts as the player being in
		// range.
		if (other.gameObject.name == "FrontRayCastOrigin")
		{
			playerInRange= true;	
		}	
	}  
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "FrontRayCastOrigin")
		{
			playerInRange= false;	
		}	
	}
}
