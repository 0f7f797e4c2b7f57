/*
 * Moves a wall between three stops and keeps its stop in the static PushWall_3_CurrentPosition,
 * which the second wall also reads. From push spot 1 the next stop depends on the second wall's
 * stored stop, and from push spot 2 the wall returns to position1. Update chooses the endpoints,
 * StartLerping sets the duration from the distance, and FixedUpdate slides the wall until it
 * arrives.
 */
using UnityEngine;

public class Dungeon_ThirdWallPush_Script1 : MonoBehaviour
{
	public float timeTakenDuringLerp = 2f;
	private float distanceBetweenPositions;

	public GameObject playerPosition_1;
	public GameObject playerPosition_2;
	
	private bool playerIsAtPosition_1 = false;
	private bool playerIsAtPosition_2 = false;
	
	private int currentPosition; //1 = position1 2=position2 3=position3
	private float initialTimeTakenDuringLerp;
	private Vector3 _startPosition;
	private Vector3 _endPosition;
	private bool _isLerping;
	
	private float _timeStartedLerping;  
	private bool playerInRange;
	private bool wallTriggered; 
	public Transform position1;
	public Transform position2;
	public Transform position3;
	
	private GameObject myDungeonWalker;
	
	void Start()
	{   
		initialTimeTakenDuringLerp = timeTakenDuringLerp;
		
		myDungeonWalker = GameObject.Find("DungeonWalker");
		currentPosition = PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int;
		
		// 0 means the stop was never set, so the wall starts at position1, and 1 is written back
		// to the shared field at the end of Start.
		if ( currentPosition == 0 )
		{
			currentPosition = 1;
			this.transform.position = position1.position;
		}
		
		else
		{
			if(currentPosition == 2)
			{
				this.transform.position = position2.position;
			}
			if(currentPosition == 3)
			{
				this.transform.position = position3.position;
			}
			
		}
		
		PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
		
	}
	
	void StartLerping()
	{
		distanceBetweenPositions = (_startPosition - _endPosition).magnitude;
		timeTakenDuringLerp = distanceBetweenPositions * initialTimeTakenDuringLerp;
		_isLerping = true;
		_timeStartedLerping = Time.time;
	}
	
	
	void Update()
	{
		// Presses are ignored while a slide is running or while the player is outside the trigger.
		if (Input.GetButtonDown("Accept") & _isLerping == false && playerInRange == true   )		
		{
			if(playerPosition_1.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)

			{
				Debug.Log("playerIsAtPosition_1");
				if(currentPosition==1){
					
					Debug.Log("step2");
					Debug.Log(PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int);
					// If the second wall is at 3, this wall goes only to position2. At 1 or 2 it
					// goes straight to position3. Any other value, such as 0, leaves it at
					// position1.
					if( PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 3){
						
						_startPosition = position1.position;
						_endPosition = position2.position;
						StartLerping();
						currentPosition = 2;
						PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
					}
					
					else if (PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 2 || PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 1)
					{	
						
						Debug.Log("step3");
						
						_startPosition = position1.position;
						_endPosition = position3.position;
						StartLerping();
						currentPosition = 3;
						PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
					}
					
					
					
					
				}
				
				
				// A 1-to-2 move made on this press also reaches here. The second wall is then at
				// 3, so the method returns with the move still running. When the wall is resting
				// at position2, it continues to position3 only if the second wall is at 2.
				if(currentPosition==2){
					
					if( PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 3){
						
						return;					
					}
					
					else if(PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int == 2)
					{	
						_startPosition = position2.position;
						_endPosition = position3.position;
						StartLerping();
						currentPosition = 3;
						PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
					}
					
				}
				
				
				// Position3 is the last stop reachable from spot 1. A 1-to-3 move made on this
				// press also lands here and returns.
				if(currentPosition==3){
					
					return;						
				}
				
			}
			
			
			else if(playerPosition_2.GetComponent<PushWall_PositionChecker_Script>().playerAtPushWallPosition == true)
			{
				Debug.Log("playerIsAtPosition_2");
				// From spot 2 the wall returns to position1 from either of the other stops. At
				// position1 the press does nothing.
				if(currentPosition==1){
					return;			
				}
				else if(currentPosition==2){
					
					
					_startPosition = position2.position;
					_endPosition = position1.position;
					StartLerping();
					currentPosition = 1;
					PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
				}
				else if(currentPosition==3){
					
					
					_startPosition = position3.position;
					_endPosition = position1.position;
					StartLerping();
					currentPosition = 1;
					PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = currentPosition;
				}
				
			}    
		}
		
		
		
	}
	void FixedUpdate(){
		if(_isLerping){
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
			
			transform.position = Vector3.Lerp(_startPosition,_endPosition,percentageComplete);
			
			// Sets the wall on the exact end point and clears the flag so Update accepts the next
			// press.
			if(percentageComplete>=1.0f){
				_isLerping = false;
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
