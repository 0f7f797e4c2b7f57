/*
 * Moves a wall between three stops using one or two levers, and keeps its stop in an ORK game
 * variable. From push spot 1 the wall goes from position1 or position2 to position3, and from push
 * spot 2 it goes from position3 back to position2. Update sets the endpoints, sets _isLerping and
 * starts the lever animation straight away. Half a second later StartLerping sets the timing and
 * _isActuallyLerping, which FixedUpdate uses to slide the wall and then clear both flags.
 */
using UnityEngine;

public class Dungeon_FourthWallPush_Script : MonoBehaviour
{
	public GameObject lever1;
	public GameObject lever2;

	private Animator lever1Anim;
	private Animator lever2Anim;
	public float timeTakenDuringLerp = 2f;
	private float distanceBetweenPositions;

	public GameObject playerPosition_1;
	public GameObject playerPosition_2;
	
	private bool playerIsAtPosition_1 = false;
	private bool playerIsAtPosition_2 = false;
	
	/// <summary>
	/// Held as a float and compared with Mathf.Approximately, to match the float game variable it
	/// is read from.
	/// </summary>
	public float currentPosition; //1 = position1 2=position2 3=position3
	private float initialTimeTakenDuringLerp;
	private Vector3 _startPosition;
	private Vector3 _endPosition;
	private bool _isActuallyLerping;
    public bool _isLerping;
	
	private float _timeStartedLerping;  
	private bool playerInRange;
	private bool wallTriggered; 
	public Transform position1;
	public Transform position2;
	public Transform position3;
	
	void Start()
	{   
		lever1Anim = lever1.GetComponent<Animator>();
		// lever2 is optional, so every lever2 animator call checks it first.
		if(lever2)
			lever2Anim = lever2.GetComponent<Animator>();
		initialTimeTakenDuringLerp = timeTakenDuringLerp;
		
		currentPosition = ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable");
		
		Debug.Log(ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));

		
		// 0 means the variable was never set. The wall goes to position1 and currentPosition
		// becomes 1, but the variable itself stays 0 until the first move writes it. A stored 1
		// leaves the wall where the scene placed it.
		if ( Mathf.Approximately(currentPosition, 0f) )
		{
			currentPosition = 1;
			this.transform.position = position1.position;
		}
		
		else
		{
			if(Mathf.Approximately(currentPosition, 2f))
			{
				this.transform.position = position2.position;
			}
			if(Mathf.Approximately(currentPosition, 3f))
			{
				this.transform.position = position3.position;
			}
			
		}		
	}
	
	void BeginLeverAnim()
	{
		lever1Anim.Play("New State", -1, 0f);
		lever1Anim.SetFloat("AnimNumber",1);

		if(lever2)
		{
			lever2Anim.Play("New State", -1, 0f);
			lever2Anim.SetFloat("AnimNumber",1);
		}

	}
	void UpDownLeverAnim()
	{
		lever1Anim.Play("New State", -1, 0f);
		lever1Anim.SetFloat("AnimNumber",2);

		
		if(lever2)
		{
			lever2Anim.Play("New State", -1, 0f);
			lever2Anim.SetFloat("AnimNumber",2);
		}
	}
	
	
	void StartLerping()
	{
		// Set only here, after the half-second delay, so FixedUpdate doesn't slide the wall before
		// the lever animation has started. _isLerping was already set in Update, which blocks
		// repeat presses during the delay.
		_isActuallyLerping = true;
        
		distanceBetweenPositions = (_startPosition - _endPosition).magnitude;
		// As in the other walls, the time is distance times the initial value. For example, 4
		// units apart with the default 2 gives 8 seconds.
		timeTakenDuringLerp = distanceBetweenPositions * initialTimeTakenDuringLerp;
		_timeStartedLerping = Time.time;
		
	}

    void Update()
    {
        // _isLerping stays true from the press until the slide ends, so presses during both the
        // delay and the slide are ignored.
        if (LanvaNex.GetButtonDown("Accept") & _isLerping == false && playerInRange == true )
  
        {
					if(playerPosition_1.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)

	{
			Debug.Log("playerIsAtPosition_1");
			if(Mathf.Approximately(currentPosition, 1f)){
				_startPosition = position1.position;
				_endPosition = position3.position;
				_isLerping = true;
				
				BeginLeverAnim();
				// Updated at once, so the position-2 check below fails on this same press. The
				// position-3 check then sees _isLerping true, skips the animation and returns.
				currentPosition = 3;
				Invoke("StartLerping", .5f);
				
				ORKFramework.ORK.Game.Variables.Set("PushWall4_CurrentPosition_ORKVariable",currentPosition);
				Debug.Log(ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));

			}
			
			
			if(Mathf.Approximately(currentPosition, 2f)){
				_startPosition = position2.position;
				_endPosition = position3.position;
				_isLerping = true;
				
				BeginLeverAnim();
				currentPosition = 3;
				Invoke("StartLerping", .5f);
				
				ORKFramework.ORK.Game.Variables.Set("PushWall4_CurrentPosition_ORKVariable",currentPosition);
				Debug.Log(ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));
			}
			
			
			// Reached either when the wall is resting at position3, where Accept only plays
			// AnimNumber 2, or right after a move above, where the _isLerping check skips the
			// animation.
			if(Mathf.Approximately(currentPosition, 3f)){
				
				if(_isLerping == false){
					UpDownLeverAnim();
				}
				
				return;
				
			}			
	}
	else if(playerPosition_2.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)
	{
			Debug.Log("playerIsAtPosition_2");
			// From spot 2 the wall moves only when it is at position3. At position1 or position2
			// the press just plays the AnimNumber 2 animation.
			if(Mathf.Approximately(currentPosition, 1f)){
				if(_isLerping == false){
					UpDownLeverAnim();
				}
				
				return;	
			}
			else if(Mathf.Approximately(currentPosition, 2f)){
				if(_isLerping == false){
					UpDownLeverAnim();
				}
				return;	
			}
			else if(Mathf.Approximately(currentPosition, 3f)){
				_startPosition = position3.position;
				_endPosition = position2.position;
				_isLerping = true;
				
				BeginLeverAnim();
				currentPosition = 2;
				Invoke("StartLerping", .5f);
				ORKFramework.ORK.Game.Variables.Set("PushWall4_CurrentPosition_ORKVariable",currentPosition);

				Debug.Log(ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));
			}

		}
           

        }



    }
	void FixedUpdate(){
		if(_isActuallyLerping){
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
			
			transform.position = Vector3.Lerp(_startPosition,_endPosition,percentageComplete);
			
			// At the end both levers go back to AnimNumber 0 and both flags clear, which lets the
			// next press through.
			if(percentageComplete>=1.0f){
				lever1Anim.Play("New State", -1, 0f);
				lever1Anim.SetFloat("AnimNumber",0);
				
				if(lever2)
				{
					lever2Anim.Play("New State", -1, 0f);
					lever2Anim.SetFloat("AnimNumber",0);
				}
				_isLerping = false;
				_isActuallyLerping = false;
				transform.position = _endPosition;
			}
		}
	}
    
	void OnTriggerEnter(Collider other)
	{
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
