using UnityEngine;

public class Navmesh_Chase_SetTarget : MonoBehaviour {
	Transform myTransform;
	UnityEngine.AI.NavMeshAgent agent;
	public GameObject chaseThis;
	Vector3 direction;
	Vector3 facing;
	float savedVelocityY;
	public float damping = 2f;
	Quaternion rotation;
	float initialSpeed;
	Animator anim;

	// Use this for initialization
	void Start () {

		anim =this.GetComponentInChildren<Animator>();
		myTransform = this.transform;
		agent =GetComponent<UnityEngine.AI.NavMeshAgent>();
		agent.autoBraking=false;
		initialSpeed=agent.speed;
		agent.speed=0;

	}

	void FixedUpdate () {
		CheckIfPlayerInRange();
	}

	// Check for nearby (Enemy) players
	void CheckIfPlayerInRange(){
		agent.speed=initialSpeed;
		anim.SetFloat("ModeNumber",1f);
		Vector3 chase = new Vector3(chaseThis.transform.position.x ,transform.position.y, chaseThis.transform.position.z);
		rotation =Quaternion.LookRotation(chase-this.transform.position);
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * damping);
		agent.SetDestination(chaseThis.transform.position);
		//Navigate towards the chase target and rotate towards the chase target
		//Interpolate to create smoother movement and rotation

	}
}
