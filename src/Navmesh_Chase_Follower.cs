/*
 * Chases the first collider on detectionLayer within detectionRadius with a NavMeshAgent. It turns
 * toward the target on the horizontal plane and switches to run or walk speed by distance. When
 * the path stays partial or invalid, it enables Follower_Chase_Flying and turns off both the agent
 * and itself.
 */
using UnityEngine;

public class Navmesh_Chase_Follower : MonoBehaviour {
	Transform myTransform;
	UnityEngine.AI.NavMeshAgent agent;
	Collider[] hitColliders;
	public float detectionRadius = 5.0f;
	public LayerMask detectionLayer;
	Vector3 direction;
	Vector3 facing;
	float savedVelocityY;
	public float damping = 2f;
	Quaternion rotation;
	float initialSpeed;

	public float walkSpeed;
	public float runSpeed;
	Follower_Chase_Flying fcf;
	Vector3 previousPosition;
	public float curSpeed;
	float offMeshTimer;

	void OnEnable () {
		this.GetComponent<CapsuleCollider>().enabled=false;

		fcf=this.GetComponent<Follower_Chase_Flying>();
		//reset agent
		myTransform = this.transform;
		agent =GetComponent<UnityEngine.AI.NavMeshAgent>();
		// Disabling then enabling the agent resets it each time the component is enabled.
		agent.enabled=false;
		agent.enabled=true;

	}
	void Update () {
		CheckIfPlayerInRange();
	}

	// Check for nearby (Enemy) players
	void CheckIfPlayerInRange(){
		// Create an array of all the colliders around the ai
		hitColliders = Physics.OverlapSphere(myTransform.position,detectionRadius,detectionLayer);

		// Check if there are any colliders, and if there's a player
		if( hitColliders.Length > 0  ){
			// Uses its own y, so the rotation below only turns around the vertical axis.
			Vector3 chase = new Vector3(hitColliders[0].transform.position.x ,transform.position.y, hitColliders[0].transform.position.z);


			if((chase-this.transform.position)!=Vector3.zero){
				rotation =Quaternion.LookRotation(chase-this.transform.position);
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * damping);
			}
			agent.SetDestination(hitColliders[0].transform.position);

			//Change speed based on distance



			if(Vector3.Distance(hitColliders[0].transform.position,transform.position)> 4f){
					agent.speed=runSpeed;

			}
			// Between 3 and 4 units the speed stays as it was, so it does not flicker at a single
			// threshold.
			if(Vector3.Distance(hitColliders[0].transform.position,transform.position)< 3f){
					agent.speed=walkSpeed;

			}
			UnityEngine.AI.NavMeshPath myPath = new UnityEngine.AI.NavMeshPath();
			this.GetComponent<UnityEngine.AI.NavMeshAgent>().CalculatePath(hitColliders[0].transform.position, myPath);//calculate path
			if(myPath.status==UnityEngine.AI.NavMeshPathStatus.PathPartial || myPath.status==UnityEngine.AI.NavMeshPathStatus.PathInvalid){
				// Adds 0.01 per frame, not per second, so the handoff comes after about 51
				// consecutive frames with a bad path; one good path resets the timer.
				offMeshTimer+=0.01f;
				if(offMeshTimer>0.5f){//avoid knicks off signal
					fcf.enabled=true;
					agent.enabled=false;
					this.enabled=false;
				}

			}else{

				offMeshTimer=0;
				this.GetComponent<Rigidbody>().isKinematic=true;

				fcf.enabled=false;

			}

		}
	}
}
