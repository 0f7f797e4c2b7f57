/*
 * Chases the first collider found on detectionLayer within detectionRadius, checked every fixed
 * step. It turns the object gradually toward the target on the horizontal plane and sets the
 * agent's destination to it. When the target has no complete navmesh path, it hands control back.
 * It resets animation speed, takes the sight cone's patrolSpeed, and re-enables the patrol script
 * or else the wander script. It then disables the sight cone, sends patrol back to its starting
 * node and disables itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class Navmesh_Chase : MonoBehaviour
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
    private Animator anim;

    private NodePatrolScript_SelfToggling PN;
    private SightCone_RayCast SCRC;
    private Navmesh_Wander_Script NW;

    // Use this for initialization
    void Start () 
	{
        // Patrol and wander scripts are optional; the sight cone child and the NavMeshAgent are
        // used without checks.
        if (GetComponent<NodePatrolScript_SelfToggling>())
        {
            PN = GetComponent<NodePatrolScript_SelfToggling>();
        }
        if (GetComponent<Navmesh_Wander_Script>())
        {
            NW = GetComponent<Navmesh_Wander_Script>();
        }
        SCRC = GetComponentInChildren<SightCone_RayCast>();
        anim = GetComponentInChildren<Animator>();
        myTransform = transform;
        agent = GetComponent<NavMeshAgent>();
        agent.autoBraking = false;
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
        Vector3 targetPosition;
        if (hitColliders.Length > 0)
        {
            // Using its own y flattens the target, so LookRotation yields a yaw-only turn.
            targetPosition = new Vector3(hitColliders[0].transform.position.x, transform.position.y, hitColliders[0].transform.position.z);

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step turns
            // damping times that fraction of the remaining angle.
            rotation = Quaternion.LookRotation(targetPosition - transform.position);
            //SET ROTATION
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);

            agent.SetDestination(hitColliders[0].transform.position);

            NavMeshPath path = new NavMeshPath();
            GetComponent<NavMeshAgent>().CalculatePath(hitColliders[0].transform.position, path);

            // A partial or invalid path means the target can't be reached, so chasing stops here.
            if(path.status != NavMeshPathStatus.PathComplete)
            {
                if (anim)
                {
                    anim.speed = 1f;
                }

                agent.speed = SCRC.patrolSpeed;

                if (PN)
                {
                    PN.enabled = true;
                }
                else if(NW)
                {
                    NW.enabled = true;
                }

                SCRC.enabled = false;

                if (PN)
                {
                    PN.destPoint = PN.startingNode;
                }
                
                enabled = false;

            }
            
        }
    }

}
