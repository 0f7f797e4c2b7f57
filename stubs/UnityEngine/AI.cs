// Engine stand-in: Unity's navigation. Walkable ground is the top of the static geometry (non-trigger
// colliders without a rigidbody): SamplePosition finds the nearest such top straight above or below
// the point within maxDistance, and CalculatePath is complete when the target has such ground within
// 2 units (an agent's height) of it, partial otherwise. An agent that is enabled and not stopped moves
// straight toward its destination at its speed each frame.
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
            hit = new NavMeshHit();
            bool found = false;
            foreach (Collider c in Physics.Colliders())
            {
                Bounds b = c.bounds;
                var top = new Vector3(sourcePosition.x, b.max.y, sourcePosition.z);
                float away = Mathf.Abs(sourcePosition.y - top.y);
                if (c.isTrigger || c.attachedRigidbody != null || away > maxDistance || !b.Contains(top)) continue;
                if (found && away >= Mathf.Abs(sourcePosition.y - hit.position.y)) continue;
                found = true;
                hit = new NavMeshHit { position = top };
            }
            return found;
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
            NavMeshHit hit;
            path.status = NavMesh.SamplePosition(targetPosition, out hit, 2f, NavMesh.AllAreas) ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathPartial;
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
