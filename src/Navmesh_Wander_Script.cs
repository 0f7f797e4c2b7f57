/*
 * Wanders a NavMeshAgent between random reachable points. OnEnable caches components and sets a
 * first timer near wanderTimer. If a patrol script is attached, it also schedules a handoff 2–6
 * seconds later to patrol or idling at even odds. Update holds position while stunned. Otherwise,
 * every wanderTimer seconds it samples a random navmesh point within wanderRadius, and if no
 * complete path leads there it cancels the handoff and switches to the idling script.
 */
using UnityEngine;
using UnityEngine.AI;

public class Navmesh_Wander_Script : MonoBehaviour
{

    public float wanderRadius;
    public float wanderTimer;

    private Transform target;
    private NavMeshAgent agent;
    private float timer;
    private int randomInt;

    private EnemyStunScript stunScript;

    private void OnEnable()
    {
        if (GetComponent<EnemyStunScript>())
        {
            stunScript = GetComponent<EnemyStunScript>();
        }

        agent = GetComponent<NavMeshAgent>();
        // The timer starts within 1 second of wanderTimer, so the first pick comes at once or
        // within a second.
        timer = wanderTimer + Random.Range(-1f, 1f);

        if (GetComponent<NodePatrolScript_SelfToggling>())
        {
            Invoke("EnableNextMoveScript", Random.Range(2f, 6f));
        }
    }

    void EnableNextMoveScript()
    {
        randomInt = Random.Range(0, 2);
        if (randomInt == 0)
        {
            GetComponent<NodePatrolScript_SelfToggling>().enabled = true;
        }
        else
        {
            GetComponent<SelfToggling_Idling_Script>().enabled = true;
        }
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newPos;
        if (stunScript && stunScript.stunBool)
        {
            agent.SetDestination(transform.position);
            return;
        }
        else
        {
            // default timer code
            timer += Time.deltaTime;

            if (timer >= wanderTimer)
            {
                newPos = RandomNavSphere(transform.position, wanderRadius, -1);

                NavMeshPath path = new NavMeshPath();
                if (agent.isOnNavMesh)
                {
                    agent.CalculatePath(newPos, path);
                }

                if (path.status != NavMeshPathStatus.PathComplete)
                {
                    // Cancelling the pending handoff stops it from enabling a second movement
                    // script after this one has passed control to idling.
                    CancelInvoke();
                    if (GetComponent<SelfToggling_Idling_Script>())
                    {
                        GetComponent<SelfToggling_Idling_Script>().enabled = true;
                        enabled = false;
                    }
                }
                else if (agent.isOnNavMesh)
                {
                    agent.SetDestination(newPos);
                    timer = 0;
                }
            }
        }
    }

    public static Vector3 RandomNavSphere(Vector3 origin, float dist, int layermask)
    {
        Vector3 randDirection = Random.insideUnitSphere * dist;
        randDirection += origin;
        NavMeshHit navHit;
        // An area mask of -1 sets every bit, so any navmesh area may be sampled within dist of the
        // random point.
        NavMesh.SamplePosition(randDirection, out navHit, dist, layermask);
        return navHit.position;
    }

}
