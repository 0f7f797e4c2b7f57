/*
 * Makes this party member trail a leader object found by name. Each physics step it copies the
 * leader animator's "AnimNumber" and a named mode parameter into its own animator after a short
 * coroutine delay, then smooth-damps toward the leader's position plus heightOffset. When the
 * leader's measured speed falls to 1 or below, following pauses and the object settles onto ground
 * found by a downward raycast instead, forcing ModeNumber 5 while it is still more than .2 above
 * that spot. CheckPartyPositionFunction, run at .5 and 5 seconds after Start, picks the leader
 * name, offsets and animator controller from this object's own name and from which other party
 * members exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CaterpillarFollowerScript : MonoBehaviour {

	private bool forceFallAnimationBool;
	private float delayedModeNumber;
	private float delayedAnimNumber;
	private float directModeNumber;
	private float directAnimNumber;
	private Vector3 leaderVelocity;
	private Vector3 lastPosition;
	private bool pauseBool;
	private GameObject leader;
	private FollowerPositionsCreator fpc;


	// Use this for initialization
	void Start () 
	{
		// Nudges x by up to ±.01 and pushes z back by .01 to .02 before anything else runs.
		transform.position = new Vector3 (transform.position.x + Random.Range(-.01f,.01f),transform.position.y,transform.position.z + Random.Range(-.02f,-.01f));
		myAnimator = GetComponent<Animator>();
		// Keeps the inspector value so each party check can start from it again; the branches that
		// follow Caldavel overwrite nameOfLeaderModeNumber with "ArrowDown".
		initialLeaderModeNumber = nameOfLeaderModeNumber;
		// The check runs twice, so a party member that appears or disappears between .5 and 5
		// seconds changes the chosen leader on the second run.
		Invoke ("CheckPartyPositionFunction",.5f);
		Invoke ("CheckPartyPositionFunction",5f);
	}

	public string myLeaderName;
	public Animator leaderAnimator;
		 Animator myAnimator;
	public float heightOffset;
	float groundY;
	public float foundGroundOffset;
	public LayerMask myLayerMask;
	public float partyPosition;
	string myPartyPositionVariableName;
	public bool checkPartyPosition;
	public RuntimeAnimatorController DedusmulnAnimController;
	public RuntimeAnimatorController SomsnosaAnimController;
	public RuntimeAnimatorController InstarAnimController;
	public RuntimeAnimatorController PongormaAnimController;
	public string nameOfLeaderModeNumber;
	string initialLeaderModeNumber;
	float checkDelayTime;


	void CheckPartyPositionFunction()
	{
		// Restoring the name first means a follower that stops following Caldavel no longer reads
		// "ArrowDown".
		nameOfLeaderModeNumber = initialLeaderModeNumber;
		if (gameObject.name == "Dedusmuln") 
		{
			heightOffset = -.3f;
			foundGroundOffset = -.2f;
			GetComponent<Animator>().runtimeAnimatorController = DedusmulnAnimController;

				// GameObject.Find returns only active objects, so an inactive Somsnosa makes
				// Dedusmuln follow Caldavel with the lower -1.1 offset.
				if(GameObject.Find ("Somsnosa") )
						{
							myLeaderName = "Somsnosa";
						}

						else
						{
							myLeaderName = "Caldavel";
							nameOfLeaderModeNumber = "ArrowDown";
							heightOffset = -1.1f;
						}

		} 
		else if (gameObject.name == "Somsnosa")
				{
					heightOffset = -.8f;
					foundGroundOffset = .1f;
					GetComponent<Animator>().runtimeAnimatorController = SomsnosaAnimController;
					myLeaderName = "Caldavel";
					nameOfLeaderModeNumber = "ArrowDown";
				}

				else if (gameObject.name == "Instar")
					{
						heightOffset = .4f;
						foundGroundOffset = .1f;
						GetComponent<Animator>().runtimeAnimatorController = InstarAnimController;

						// Instar and Pongorma prefer Dedusmuln, then Somsnosa, and fall back to
						// Caldavel at a -.7 offset.
						if(GameObject.Find ("Dedusmuln") )
						{
							myLeaderName = "Dedusmuln";
							heightOffset = .4f;
						}

						else if(GameObject.Find ("Somsnosa") )
						{
							myLeaderName = "Somsnosa";
							heightOffset = .4f;
						}

						else
						{
							myLeaderName = "Caldavel";
							nameOfLeaderModeNumber = "ArrowDown";
							heightOffset = -.7f;
						}

					}

					else if (gameObject.name == "Pongorma")
					{
						heightOffset = .4f;
						foundGroundOffset = .1f;
						GetComponent<Animator>().runtimeAnimatorController = PongormaAnimController;

						if(GameObject.Find ("Dedusmuln") )
						{
							myLeaderName = "Dedusmuln";
							heightOffset = .4f;
						}

						else if(GameObject.Find ("Somsnosa") )
						{
							myLeaderName = "Somsnosa";
							heightOffset = .4f;
						}

						else
						{
							myLeaderName = "Caldavel";
							nameOfLeaderModeNumber = "ArrowDown";
							heightOffset = -.7f;
						}

					}

		}
		
		void PauseFollowing()
				{
					pauseBool = true;
				}

		/// <summary>
		/// Makes the follower's animation lag the leader's by delayTime; a new coroutine starts
		/// every FixedUpdate, so several are pending at once and each writes its values when it
		/// finishes.
		/// </summary>
		IEnumerator SetDelayedNumbersIEnum(float myAnim, float myMode, float delayTime)
		{
			yield return new WaitForSeconds (delayTime);
			
			delayedAnimNumber = myAnim;
			delayedModeNumber = myMode;
		}

		float dampTime = 0.25f;
		Vector3 velocity = Vector3.zero;

		public float raycastHeightOffset = .5f;
		public float raycastDistance = 3;

		void FixedUpdate()
		{
			// The leader is looked up again when it is missing or myLeaderName has changed; the
			// cached animator is cleared so it is fetched from the new leader. If no object has
			// that name, the whole step is skipped.
			if (!leader||myLeaderName!=leader.gameObject.name) 
			{
				if (GameObject.Find (myLeaderName)) 
				{
					if (leader) leaderAnimator = null;
					leader = GameObject.Find (myLeaderName);
				} 

				else 
				{
					return;
				}
			}

			if (!leaderAnimator) 
			{
				leaderAnimator = leader.GetComponentInChildren<Animator> ();
			}

			directAnimNumber = leaderAnimator.GetFloat ("AnimNumber");
			// The parameter read here is whichever name CheckPartyPositionFunction left in
			// nameOfLeaderModeNumber.
			directModeNumber = leaderAnimator.GetFloat (nameOfLeaderModeNumber);

			StartCoroutine(SetDelayedNumbersIEnum(directAnimNumber, directModeNumber, .05f));

			if (!forceFallAnimationBool) 
			{
				myAnimator.SetFloat ("ModeNumber", delayedModeNumber);
				myAnimator.SetFloat ("AnimNumber", delayedAnimNumber);
			}

			else
			{
				// While falling, only ModeNumber is overridden; AnimNumber keeps its last value.
				myAnimator.SetFloat ("ModeNumber", 5);
			}
				
			// A zero vector marks lastPosition as not yet set, so the first step measures zero
			// velocity instead of a jump from the origin.
			if (lastPosition == new Vector3 (0, 0, 0)) 
						{
							lastPosition = leader.transform.position;
						}
						// Speed in units per second: a leader that moves .2 in a .02 s step gives
						// 10, which is above 6, so dampTime becomes .2.
						leaderVelocity = (leader.transform.position - lastPosition) / Time.deltaTime;
						lastPosition = leader.transform.position;
					
						if (leaderVelocity.magnitude > 6) 
						{
							dampTime = .2f;
						}
						
						 else 
						{
							dampTime = .35f;	
						}
					
					
						// Above 1 unit per second following resumes; at 1 or below it pauses, and
						// the grounding branch below takes over.
						if (leaderVelocity.magnitude > 1) 
						{
							if (pauseBool == true) {
								pauseBool = false;
							}
						} else 
						{
							PauseFollowing ();
						}
					
						if (pauseBool == false) 
						{
							Vector3 targetPosition = new Vector3 (leader.transform.position.x, leader.transform.position.y + heightOffset, leader.transform.position.z);

							transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocity, dampTime);
							forceFallAnimationBool = false;
						}
			
						// The ray starts raycastHeightOffset above this object and reaches
						// raycastDistance down; when nothing on myLayerMask is hit, the object
						// stays where it is.
						if (pauseBool == true) 
						{
							
							RaycastHit hit;
		
							if (Physics.Raycast (new Vector3 (transform.position.x, transform.position.y + raycastHeightOffset, transform.position.z), -Vector3.up, out hit, raycastDistance, myLayerMask)) 
							{
								groundY = hit.point.y;
								Vector3 targetPosition = new Vector3 (transform.position.x, groundY + foundGroundOffset, transform.position.z);
								
								transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocity, dampTime);

								// Still more than .2 above the ground target counts as falling,
								// which forces ModeNumber 5 in the next step.
								if(transform.position.y > targetPosition.y + .2f)
								{
									forceFallAnimationBool = true;
								}

								else
								{
									forceFallAnimationBool = false;
								}
			
							} 
						}

	}

}
