// Engine stand-in: Unity's 2D physics, kept apart from 3D and as plain: bodies move by their velocity
// each fixed step (no gravity, no collision response), colliders have axis-aligned world bounds in x
// and y, overlaps give the 2D messages (the Exit also when a touching collider is disabled or
// destroyed), and the queries test those bounds (rays and casts meet a polygon on its edges).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode2D.Force ? force / mass * Time.fixedDeltaTime : force / mass;
        }
        public void AddRelativeForce(Vector2 force) { AddForce(transform.TransformDirection(force), ForceMode2D.Force); }
        public void AddRelativeForce(Vector2 force, ForceMode2D mode) { AddForce(transform.TransformDirection(force), mode); }
        public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
        public void AddTorque(float torque, ForceMode2D mode)
        {
            // Torque is divided by mass here, where Unity divides it by the body's rotational
            // inertia. The same torque therefore gives a different angular velocity than in Unity.
            if (!isKinematic) angularVelocity += (mode == ForceMode2D.Force ? torque * Time.fixedDeltaTime : torque) / mass * Mathf.Rad2Deg;
        }

        internal void Step(float dt)
        {
            if (isKinematic || !simulated) return;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0f) transform.Rotate(0f, 0f, angularVelocity * dt, Space.World);
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.Scale(transform.lossyScale, LocalSize());
                // The size ignores rotation, so a box turned 45 degrees keeps its unturned
                // extents. Unity's bounds enclose the turned shape, and its contacts use the shape
                // itself rather than a box.
                return new Bounds(transform.TransformPoint(offset + LocalCenter()), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0f));
            }
        }

        internal virtual Vector2 LocalCenter() { return Vector2.zero; }
        internal virtual Vector2 LocalSize() { return Vector2.one; }

        public virtual bool OverlapPoint(Vector2 point) { return Physics2D.Inside(bounds, point); }

        internal bool InPlay { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize() { return size; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize() { return Vector2.one * radius * 2f; }
        public override bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return ((Vector2)b.center - point).magnitude <= b.extents.x;
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The capsule is taken as a plain box of this size, so points in the corners beyond its
        /// rounded ends count as inside. Unity excludes those points.
        /// </summary>
        internal override Vector2 LocalSize() { return size; }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 LocalCenter() { return (Min() + Max()) / 2f; }
        internal override Vector2 LocalSize() { return Max() - Min(); }

        Vector2 Min() { Vector2 m = points[0]; foreach (Vector2 p in points) m = new Vector2(Mathf.Min(m.x, p.x), Mathf.Min(m.y, p.y)); return m; }
        Vector2 Max() { Vector2 m = points[0]; foreach (Vector2 p in points) m = new Vector2(Mathf.Max(m.x, p.x), Mathf.Max(m.y, p.y)); return m; }

        // Even-odd rule against the polygon in world space.
        public override bool OverlapPoint(Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[j] + offset);
                if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }

        // A cast against the polygon's edges: a box (half size) or circle (radius >= 0) that starts on
        // the polygon hits it at distance zero, facing back along the cast; else the ray of its centre
        // meets the nearest edge, with that edge's normal (no script sweeps a box or circle over a
        // distance, so their size counts at the start only).
        internal bool Cast(Vector2 origin, Vector2 half, float radius, Vector2 dir, float distance, out float d, out Vector2 normal)
        {
            d = 0f;
            normal = -dir;
            if (OverlapPoint(origin)) return true;
            var box = new Bounds(origin, half * 2f);
            float nearest = float.PositiveInfinity;
            Vector2 edgeNormal = normal;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = transform.TransformPoint(points[j] + offset), e = (Vector2)transform.TransformPoint(points[i] + offset) - a;
                Vector2 near = a + e * Mathf.Clamp01(Vector3.Dot(origin - a, e) / e.sqrMagnitude), ao = a - origin;
                float along, cross = dir.x * e.y - dir.y * e.x;
                if (radius >= 0f ? (near - origin).magnitude <= radius : box.IntersectRay(new Ray(a, e), out along) && along <= e.magnitude) return true;
                if (Mathf.Abs(cross) < 1e-8f) continue;
                float t = (ao.x * e.y - ao.y * e.x) / cross, s = (ao.x * dir.y - ao.y * dir.x) / cross;
                if (t < 0f || t > distance || t >= nearest || s < 0f || s > 1f) continue;
                nearest = t;
                edgeNormal = new Vector2(e.y, -e.x).normalized;
                if (Vector3.Dot(edgeNormal, dir) > 0f) edgeNormal = -edgeNormal;
            }
            d = nearest;
            normal = edgeNormal;
            return nearest <= distance;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        /// <summary>
        /// This stub carries only the other collider. Unity's Collision2D also gives contacts,
        /// relative velocity and the other rigidbody.
        /// </summary>
        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static bool queriesHitTriggers = true;

        static readonly HashSet<string> s_Ignored = new HashSet<string>();
        static readonly Contact.Set<Collider2D> s_Contacts = new Contact.Set<Collider2D>();

        internal static void Clear()
        {
            s_Ignored.Clear();
            s_Contacts.Clear();
            queriesHitTriggers = true;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore)
            {
                s_Ignored.Add(Contact.Key(collider1, collider2));
                s_Ignored.Add(Contact.Key(collider2, collider1));
            }
            else
            {
                s_Ignored.Remove(Contact.Key(collider1, collider2));
                s_Ignored.Remove(Contact.Key(collider2, collider1));
            }
        }

        internal static bool Inside(Bounds b, Vector2 p)
        {
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    Rigidbody2D rb = c.attachedRigidbody;
                    if (c.enabled && (rb == null || rb.simulated)) list.Add(c);
                }
            }
            return list;
        }

        internal static void Simulate()
        {
            foreach (GameObject go in GameObject.SceneObjects())
            {
                Rigidbody2D rb = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
                if (rb != null) rb.Step(Time.fixedDeltaTime);
            }
            // Physics2D.callbacksOnDisable: a collider disabled or destroyed while touching sends the Exit.
            s_Contacts.Step(Colliders(), Touching, c => true, Touch);
        }

        static bool Touching(Collider2D a, Collider2D b)
        {
            Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra == null && rb == null || ra == rb || s_Ignored.Contains(Contact.Key(a, b))) return false;
            // The layer collision matrix is not consulted, so any two layers can touch here. Unity
            // skips layer pairs set to ignore each other.
            return Overlap(a.bounds, b.bounds);
        }

        static void Touch(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Contact.Send(a, "OnTrigger" + phase + "2D", b);
                Contact.Send(b, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Contact.Send(a, "OnCollision" + phase + "2D", new Collision2D(b));
                Contact.Send(b, "OnCollision" + phase + "2D", new Collision2D(a));
            }
        }

        static bool Hits(Collider2D c, int layerMask)
        {
            return (layerMask & (1 << c.gameObject.layer)) != 0 && (!c.isTrigger || queriesHitTriggers);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return BoxCast(origin, Vector2.zero, 0f, direction, distance, layerMask); }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, new Vector2(radius, radius), direction, distance, layerMask, radius);
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // angle is not used, so the box is always cast unturned. Unity turns the box by angle
            // degrees before casting.
            return Cast(origin, size / 2f, direction, distance, layerMask, -1f);
        }

        // Sweeps a box (or a circle, radius >= 0) from origin along direction: each collider's bounds
        // grown by the shape's half size, hit by the centre's ray; a shape that starts overlapping a
        // collider hits it at distance zero, as Unity's queries that start in colliders do.
        static RaycastHit2D Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask, float radius)
        {
            var best = new RaycastHit2D();
            bool found = false;
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                if (!Hits(c, layerMask)) continue;
                float d;
                Vector2 point, normal;
                PolygonCollider2D polygon = c as PolygonCollider2D;
                if (polygon != null)
                {
                    if (!polygon.Cast(origin, half, radius, dir, distance, out d, out normal)) continue;
                    point = origin + dir * d;
                }
                else
                {
                    Bounds b = c.bounds;
                    if (radius >= 0f ? ((Vector2)b.ClosestPoint(origin) - origin).magnitude <= radius : Overlap(b, new Bounds(origin, half * 2f)))
                    {
                        d = 0f;
                    }
                    else
                    {
                        var grown = new Bounds(new Vector3(b.center.x, b.center.y, 0f), new Vector3(b.size.x + half.x * 2f, b.size.y + half.y * 2f, 1f));
                        if (dir == Vector2.zero || !grown.IntersectRay(new Ray(origin, dir), out d) || d > distance) continue;
                    }
                    point = b.ClosestPoint(origin + dir * d);
                    normal = Contact.Normal(b, point);
                }
                if (found && d >= best.distance) continue;
                found = true;
                best = new RaycastHit2D { collider = c, distance = d, point = point, normal = normal };
            }
            return best;
        }
    }
}
