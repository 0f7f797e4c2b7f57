using UnityEngine;
using UnityEngine.AI;

public class NodePatrolScript_SelfToggling : MonoBehaviour
{
    public Transform[] points;
    public int destPoint;
    public float waitTime = 1f;
    public int startingNode;
    public bool waitAtNodes;

    private NavMeshAgent agent;
    private bool changingDestination;
    private float agentInitialSpeed;
    private bool firstEnable = true;
    private bool speedResetBool;
    public bool changeModeOnIdle;
    private int randomInt;


    void OnEnable()
    {
        if (firstEnable)
        {
            destPoint = startingNode;
        }

        if (GetComponent<SpriteFacingMecanim>())
        {
            GetComponent<SpriteFacingMecanim>().mode = 1;
        }
        // Start navmeshagent, get initial speed
        agent = GetComponent<NavMeshAgent>();
        agentInitialSpeed = agent.speed;

        if (firstEnable)
        {
            firstEnable = false;
        }
    }

    void GotoNextPoint()
    {

        randomInt = Random.Range(0, 2);
        if (randomInt == 1 && GetComponent<Navmesh_Wander_Script>())
        {
            GetComponent<Navmesh_Wander_Script>().enabled = true;
            enabled = false;
        }
        else
        {
            if (points.Length == 0)
                return;

            // Set the agent to go to the currently selected destination.
            agent.destination = points[destPoint].position;

            // Choose the next point in the array as the destination,
            // cycling to the beginning if necessary
            destPoint = (destPoint + 1) % points.Length;
        }
    }

    void Update()
    {
        // Choose the next destination point when the agent gets
        // close to the current one.
        if (agent.remainingDistance < 0.1f && !changingDestination)
        {
            if (waitAtNodes & !speedResetBool)
            {
                speedResetBool = true;
                // if to make char stand around for a second
                agent.speed = 0f;
                Invoke("resetAgentSpeed", waitTime);

                if (changeModeOnIdle && GetComponent<SpriteFacingMecanim>())
                {
                    GetComponent<SpriteFacingMecanim>().mode = 0;
                    // change mode to idle, then restore the mode in ResetAgent;
                }
            }

            changingDestination = true;
            // rotate to face next node
            Vector3 direction = points.Length > 0 ? points[destPoint].position - transform.position : transform.forward;

            if (!speedResetBool)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
            // end rotation

            GotoNextPoint();

            Invoke("ResetChangingDestination", 0.2f);
        }
    }

    void resetAgentSpeed()
    {
        agent.speed = agentInitialSpeed;
        speedResetBool = false;

        if (GetComponentInChildren<SpriteFacingMecanim>())
        {
            GetComponentInChildren<SpriteFacingMecanim>().mode = 1;

            // change mode to initial patrol mode
        }
    }

    void ResetChangingDestination()
    {
        changingDestination = false;
    }
}
