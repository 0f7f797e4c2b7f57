using UnityEngine;
using UnityEngine.AI;

public class Navmesh_Chase_NoSightCone : MonoBehaviour
{
	public float detectionRadius = 5f;
    public float damping = 2f;

    private Transform myTransform;
    private NavMeshAgent agent;
    private Collider[] hitColliders;
    
    public LayerMask detectionLayer;

    private Vector3 direction;
    private Vector3 facing;
    private float savedVelocityY;
    private Quaternion rotation;
    private float initialSpeed;
    private Animator anim;

    private NodePatrolScript_SelfToggling PN;
    private SightCone_RayCast SCRC;
    // Use this for initialization
    void Start () 
	{
        anim = GetComponentInChildren<Animator>();
        myTransform = transform;
        agent = GetComponent<NavMeshAgent>();
        agent.autoBraking = false;
        initialSpeed = agent.speed;
        agent.speed = 0f;
    }

    private void FixedUpdate()
    {
        CheckIfPlayerInRange();
    }

    // Checks if the player collider is within range of the enemy
    void CheckIfPlayerInRange()
    {
        // get an array of all the HurtBox objects within the enemys' detection area
        hitColliders = Physics.OverlapSphere(myTransform.position, detectionRadius, detectionLayer);

        // if the player is within range, rotate towards them and head twoards their destination
        if (hitColliders.Length > 0)
        {
            agent.speed = initialSpeed;
            anim.SetFloat("ModeNumber", 1f);

            Vector3 targetPosition = new Vector3(hitColliders[0].transform.position.x, transform.position.y, hitColliders[0].transform.position.z);

            rotation = Quaternion.LookRotation(targetPosition - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            agent.SetDestination(hitColliders[0].transform.position);

            NavMeshPath path = new NavMeshPath();
            GetComponent<NavMeshAgent>().CalculatePath(hitColliders[0].transform.position, path);
            
        }
        else
        {
            anim.SetFloat("ModeNumber", 0f);
            agent.speed = 0f;
        }

    }

}
