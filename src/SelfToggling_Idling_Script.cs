/*
 * While the object idles, this stops its NavMeshAgent. If a NodePatrolScript_SelfToggling is on
 * the object, control goes back to it after a random delay, and this component then disables
 * itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class SelfToggling_Idling_Script : MonoBehaviour {

    public bool changeModeOnIdle;
    NavMeshAgent agent;

    void OnEnable()
    {

        if(GetComponent<NodePatrolScript_SelfToggling>())
        {

            // With int arguments, Random.Range excludes the upper bound, so the delay is a whole
            // number of seconds from 1 to 9.
            Invoke("EnableNextMoveScript", Random.Range(1, 10));
        }

        if(changeModeOnIdle)
        {

            if (GetComponent<SpriteFacingMecanim>())
            {

                GetComponent<SpriteFacingMecanim>().mode = 0;
            }
        }

        agent = GetComponent<NavMeshAgent>();
        // The agent is stopped on every enable, even without the patrol component, and in that
        // case nothing here starts it again.
        agent.isStopped = true;

    }

    void EnableNextMoveScript ()
    {

        GetComponent<NodePatrolScript_SelfToggling>().enabled = true;
        agent.isStopped = false;

        this.enabled = false;
    }

}
