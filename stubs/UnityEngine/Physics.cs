// Engine stand-in: Unity's 3D physics, kept plain: rigidbodies move by their velocity each fixed step
// (no gravity, no collision response), colliders have axis-aligned world bounds that enclose them as turned,
// overlapping bounds give trigger and collision messages, and the queries test those bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool useGravity = true;
        public bool detectCollisions = true;
        public float maxAngularVelocity = 7f;
        public RigidbodyConstraints constraints;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        static Vector3 Change(Vector3 force, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Force: return force / mass * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / mass;
                default: return force;
            }
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode, mass); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            // Torque is divided by mass here for Force and Impulse. Unity divides it by the body's
            // inertia tensor instead, so the same torque gives a different spin in this stub.
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + Change(torque, mode, mass), maxAngularVelocity);
        }
        public void AddTorque(float x, float y, float z, ForceMode mode) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

        // One fixed step: drag, the frozen axes, then the move by velocity and angular velocity.
        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
            transform.position += velocity * dt;
            float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;
        bool m_OwnMaterial;

        // The collider's own copy of its physic material, made on first use.
        public PhysicMaterial material
        {
            get
            {
                if (!m_OwnMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new PhysicMaterial() : Instantiate(sharedMaterial);
                    m_OwnMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_OwnMaterial = true; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The axis-aligned box that encloses the collider as its transform turns it.
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(LocalCenter()), Enclosing(Vector3.Scale(transform.lossyScale, LocalSize()))); } }

        internal virtual Vector3 Enclosing(Vector3 size)
        {
            Quaternion r = transform.rotation;
            return Abs(r * new Vector3(size.x, 0f, 0f)) + Abs(r * new Vector3(0f, size.y, 0f)) + Abs(r * new Vector3(0f, 0f, size.z));
        }

        internal virtual Vector3 LocalCenter() { return Vector3.zero; }
        internal virtual Vector3 LocalSize() { return Vector3.one; }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

        internal bool InPlay { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter() { return center; }
        internal override Vector3 LocalSize() { return size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter() { return center; }
        internal override Vector3 LocalSize() { return Vector3.one * radius * 2f; }
        // A sphere's box is the same however it turns.
        internal override Vector3 Enclosing(Vector3 size) { return Abs(size); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override Vector3 LocalCenter() { return center; }
        internal override Vector3 LocalSize()
        {
            Vector3 s = Vector3.one * radius * 2f;
            s[direction] = Mathf.Max(height, radius * 2f);
            return s;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override Vector3 LocalCenter() { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.center; }
        internal override Vector3 LocalSize() { return sharedMesh == null ? Vector3.zero : sharedMesh.bounds.size; }
    }

    /// <summary>
    /// This stub carries only the other collider. Unity's Collision also gives contact points,
    /// relative velocity, impulse, and the other rigidbody and transform.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static bool queriesHitTriggers = true;

        static readonly Contact.Set<Collider> s_Contacts = new Contact.Set<Collider>();

        internal static void Clear()
        {
            s_Contacts.Clear();
            queriesHitTriggers = true;
        }

        internal static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) list.Add(c);
            }
            return list;
        }

        internal static void Simulate()
        {
            foreach (GameObject go in GameObject.SceneObjects())
            {
                Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (rb != null) rb.Step(Time.fixedDeltaTime);
            }
            s_Contacts.Step(Colliders(), Touching, c => c.InPlay, Touch);
        }

        static bool Touching(Collider a, Collider b)
        {
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra == null && rb == null || ra == rb) return false;
            if (ra != null && !ra.detectCollisions || rb != null && !rb.detectCollisions) return false;
            // Layers are not checked, so any two layers can touch here. Unity skips pairs whose
            // layers its layer collision matrix ignores.
            return a.bounds.Intersects(b.bounds);
        }

        static void Touch(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Contact.Send(a, "OnTrigger" + phase, b);
                Contact.Send(b, "OnTrigger" + phase, a);
            }
            else
            {
                Contact.Send(a, "OnCollision" + phase, new Collision(b));
                Contact.Send(b, "OnCollision" + phase, new Collision(a));
            }
        }

        static bool Hits(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (!c.isTrigger) return true;
            return q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }

        // The nearest collider the ray enters within maxDistance; one it starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            var ray = new Ray(origin, direction);
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (!Hits(c, layerMask, queryTriggerInteraction)) continue;
                Bounds b = c.bounds;
                float d;
                if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > maxDistance) continue;
                if (found && d >= hitInfo.distance) continue;
                found = true;
                Vector3 p = ray.GetPoint(d);
                // The normal is that of the face of the axis-aligned bounds the point lies on. A
                // sphere or capsule therefore reports an axis-aligned normal here, where Unity
                // gives the normal of the collider's own surface.
                hitInfo = new RaycastHit { point = p, distance = d, collider = c, normal = Contact.Normal(b, p) };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Colliders().FindAll(c => Hits(c, layerMask, queryTriggerInteraction) && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask, QueryTriggerInteraction.UseGlobal).Length > 0; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0; }


        // A capsule is the spheres along its segment.
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // Spheres are spaced at most one radius apart: a length of 3 with radius 1 gives steps
            // 3, so 4 spheres. Midway between two centres their union reaches only about 0.87 of
            // the radius sideways. Unity tests the exact capsule, so this can miss a collider that
            // Unity's test would find.
            int steps = Mathf.Max(1, Mathf.CeilToInt((end - start).magnitude / Mathf.Max(radius, 0.01f)));
            for (int i = 0; i <= steps; i++)
            {
                if (CheckSphere(Vector3.Lerp(start, end, (float)i / steps), radius, layerMask, queryTriggerInteraction)) return true;
            }
            return false;
        }
    }

    // What 3D and 2D contacts share: the pairs touching from step to step, delivery of the messages
    // and the normal of a box face.
    internal static class Contact
    {
        internal static string Key(Object a, Object b) { return a.GetHashCode() + ":" + b.GetHashCode(); }

        // The pairs of colliders that touched at the last fixed step.
        internal sealed class Set<T> where T : Component
        {
            Dictionary<string, KeyValuePair<T, T>> m_Last = new Dictionary<string, KeyValuePair<T, T>>();

            internal void Clear() { m_Last.Clear(); }

            // Sends Exit for each pair that no longer touches while both colliders are still in play
            // (as inPlay tells), then Enter or Stay for each touching pair.
            internal void Step(List<T> all, Func<T, T, bool> touching, Func<T, bool> inPlay, Action<T, T, string> touch)
            {
                var now = new Dictionary<string, KeyValuePair<T, T>>();
                for (int i = 0; i < all.Count; i++)
                {
                    for (int j = i + 1; j < all.Count; j++)
                    {
                        if (touching(all[i], all[j])) now[Key(all[i], all[j])] = new KeyValuePair<T, T>(all[i], all[j]);
                    }
                }
                foreach (var pair in m_Last)
                {
                    if (!now.ContainsKey(pair.Key) && inPlay(pair.Value.Key) && inPlay(pair.Value.Value)) touch(pair.Value.Key, pair.Value.Value, "Exit");
                }
                foreach (var pair in now) touch(pair.Value.Key, pair.Value.Value, m_Last.ContainsKey(pair.Key) ? "Stay" : "Enter");
                m_Last = now;
            }
        }

        // Contact messages go to every script on the object, enabled or not, as in Unity, and to
        // the object of the rigidbody the collider belongs to.
        internal static void Send(Component c, string message, object arg)
        {
            SendTo(c.gameObject, message, arg);
            Component body = c is Collider ? (Component)((Collider)c).attachedRigidbody : ((Collider2D)c).attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject) SendTo(body.gameObject, message, arg);
        }

        static void SendTo(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb.m_Awoken && !mb.m_Destroyed && go.activeInHierarchy) mb.Send(message, arg);
            }
        }

        internal static Vector3 Normal(Bounds b, Vector3 p)
        {
            Vector3 d = p - b.center, e = b.extents;
            Vector3 n = Vector3.zero;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float r = e[i] > 0 ? Mathf.Abs(d[i]) / e[i] : 0f;
                if (r > best) { best = r; n = Vector3.zero; n[i] = Mathf.Sign(d[i]); }
            }
            return n;
        }
    }
}
