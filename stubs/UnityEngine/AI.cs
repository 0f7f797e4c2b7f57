// Engine stand-in: Unity's navigation. The whole ground counts as walkable: an agent that is enabled
// and not stopped moves straight toward its destination at its speed each frame, SamplePosition finds
// the point itself and CalculatePath gives a complete straight path.
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public class NavMeshPath
    {
        public NavMeshPathStatus status { get; internal set; }
        public NavMeshPath() { status = NavMeshPathStatus.PathInvalid; }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed = 3.5f;
        public bool autoBraking = true;
        public bool isStopped;

        public bool isOnNavMesh { get { return m_Enabled && gameObject.activeInHierarchy; } }

        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        internal void Tick(float deltaTime)
        {
            if (!m_HasPath || isStopped || !isOnNavMesh) return;
            Vector3 next = Vector3.MoveTowards(transform.position, m_Destination, speed * deltaTime);
            Vector3 d = next - transform.position;
            if (new Vector3(d.x, 0f, d.z).sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
            transform.position = next;
        }
    }
}
