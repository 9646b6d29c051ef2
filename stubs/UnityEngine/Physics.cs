// Stand-in for the Unity engine: plain 2D physics (Rigidbody2D, circle and box colliders, Physics2D.Simulate with
// gravity, drag, forces and torque; OnTriggerEnter2D / OnCollisionEnter2D when two colliders start to overlap, with a
// simple bounce between solids; layer pairs set by IgnoreLayerCollision make no contact) and the 3D Rigidbody's
// AddForce. Plain, headless.
// Rigidbody2D.constraints is the inspector value a scene uses to pin a body (the roulette wheel) in place.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public float mass = 1f, gravityScale = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;
        public float angularVelocity; // degrees per second
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal float torque;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Only a CircleCollider2D on the same object shapes this value, as m·r²/2 with r = 0.5
        /// when there is none. Unity derives inertia from the shapes of all attached colliders.
        /// </summary>
        internal float Inertia
        {
            get
            {
                CircleCollider2D c = GetComponent<CircleCollider2D>();
                float r = c != null ? c.WorldRadius : 0.5f;
                return mass * 0.5f * r * r;
            }
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) force += f;
            else velocity += f / mass;
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) torque += t;
            else angularVelocity += t / Inertia * Mathf.Rad2Deg;
        }

        public void AddForceAtPosition(Vector2 f, Vector2 point, ForceMode2D mode = ForceMode2D.Force)
        {
            Vector2 r = point - position;
            AddForce(f, mode);
            AddTorque(r.x * f.y - r.y * f.x, mode);
        }

        internal void Step(float dt)
        {
            // A kinematic body here neither moves nor turns, whereas Unity still moves a kinematic
            // Rigidbody2D by its set velocity and angularVelocity. Its pending force and torque
            // are still cleared below.
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                velocity *= 1f / (1f + drag * dt);
                angularVelocity += torque / Inertia * Mathf.Rad2Deg * dt;
                angularVelocity *= 1f / (1f + angularDrag * dt);
                if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
                if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
                if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0;
                if (velocity.x != 0 || velocity.y != 0) position += velocity * dt;
                if (angularVelocity != 0) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
            }
            force = Vector2.zero;
            torque = 0;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { Vector2 s = Scale; return radius * Math.Max(s.x, s.y); } }
    }

    /// <summary>
    /// Rotation is ignored, since Half and Overlap treat every box as axis-aligned, whereas Unity
    /// turns a BoxCollider2D with its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal Vector2 Half { get { Vector2 s = Scale; return new Vector2(size.x * s.x, size.y * s.y) * 0.5f; } }
    }

    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public Rigidbody2D rigidbody, otherRigidbody;
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool autoSimulation = true;
        /// <summary>
        /// Every solid contact bounces with a fixed restitution of 0.5 and no friction, whereas
        /// Unity's default material has bounciness 0.
        /// </summary>
        const float Skin = 0.01f, Restitution = 0.5f;
        // Pairs of colliders in contact after the last step (by reference).
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static bool Simulate(float step)
        {
            foreach (Rigidbody2D b in Object.FindObjectsOfType<Rigidbody2D>()) b.Step(step);

            Collider2D[] all = Array.FindAll(Object.FindObjectsOfType<Collider2D>(), c => c.enabled);
            Rigidbody2D[] body = Array.ConvertAll(all, c => c.attachedRigidbody);
            var now = new List<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], c = all[j];
                    Rigidbody2D ra = body[i], rc = body[j];
                    if (ReferenceEquals(ra, rc)) continue; // same body (or neither has one)
                    bool trigger = a.isTrigger || c.isTrigger;
                    bool da = ra != null && !ra.isKinematic, dc = rc != null && !rc.isKinematic;
                    if (!trigger && !da && !dc) continue;
                    bool was = touching.Exists(p => ReferenceEquals(p.Item1, a) && ReferenceEquals(p.Item2, c) || ReferenceEquals(p.Item1, c) && ReferenceEquals(p.Item2, a));
                    // Ignored layers make no contact and no trigger; a contact from before is neither re-checked nor ended.
                    if (ignoredLayers.Contains((a.gameObject.layer, c.gameObject.layer))) { if (was) now.Add((a, c)); continue; }
                    float depth = Overlap(a, c, out Vector2 n);
                    if (depth > 0 || was && depth > -Skin) now.Add((a, c));
                    if (depth > 0 && !was) entered.Add((a, c));
                    if (!trigger && depth > 0)
                    {
                        float share = da && dc ? 0.5f : 1f;
                        if (da) Bounce(ra, -n, depth * share);
                        if (dc) Bounce(rc, n, depth * share);
                    }
                }
            touching = now;

            // Only enter messages are sent. Unlike Unity, no OnTriggerStay2D, OnTriggerExit2D,
            // OnCollisionStay2D or OnCollisionExit2D ever reaches a script.
            foreach (var (a, c) in entered)
            {
                if (a.isTrigger || c.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", c);
                    Send(c, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = c, otherCollider = a, rigidbody = c.attachedRigidbody, otherRigidbody = a.attachedRigidbody });
                    Send(c, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = c, rigidbody = a.attachedRigidbody, otherRigidbody = c.attachedRigidbody });
                }
            }
            return true;
        }

        // The message goes to the collider's object and, if different, to its body's object.
        static void Send(Collider2D self, string message, object arg)
        {
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // Pushes the body out along n (pointing away from the other collider) and reflects its approach speed.
        static void Bounce(Rigidbody2D b, Vector2 n, float depth)
        {
            b.position += n * depth;
            float vn = Vector2.Dot(b.velocity, n);
            if (vn < 0) b.velocity -= (1f + Restitution) * vn * n;
        }

        // Penetration depth of a and b (negative: the gap between them); n points from a to b.
        static float Overlap(Collider2D a, Collider2D b, out Vector2 n)
        {
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                float d = Overlap(b, a, out n);
                n = -n;
                return d;
            }
            Vector2 ca = a.Center, cb = b.Center, delta = cb - ca;
            if (a is CircleCollider2D circle)
            {
                float r = circle.WorldRadius;
                if (b is CircleCollider2D other)
                {
                    float dist = delta.magnitude;
                    n = dist > 0 ? delta / dist : new Vector2(0, 1);
                    return r + other.WorldRadius - dist;
                }
                Vector2 h = ((BoxCollider2D)b).Half;
                Vector2 local = -delta; // circle centre relative to the box centre
                Vector2 closest = new Vector2(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y));
                Vector2 away = local - closest;
                float gap = away.magnitude;
                if (gap > 0)
                {
                    n = -away / gap;
                    return r - gap;
                }
                // centre inside the box: out through the nearest side
                float px = h.x - Mathf.Abs(local.x), py = h.y - Mathf.Abs(local.y);
                n = px < py ? new Vector2(local.x < 0 ? 1 : -1, 0) : new Vector2(0, local.y < 0 ? 1 : -1);
                return r + Math.Min(px, py);
            }
            Vector2 ha = ((BoxCollider2D)a).Half, hb = ((BoxCollider2D)b).Half;
            float ox = ha.x + hb.x - Mathf.Abs(delta.x), oy = ha.y + hb.y - Mathf.Abs(delta.y);
            n = ox < oy ? new Vector2(delta.x < 0 ? -1 : 1, 0) : new Vector2(0, delta.y < 0 ? -1 : 1);
            return Math.Min(ox, oy);
        }
    }

    // 3D body, for PlayerFire: AddForce changes the velocity by F/m over one fixed step.
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>
        /// Unity applies ForceMode.Force during the next physics step, but here the velocity
        /// changes at once and no mode can be chosen. Simulate above steps only Rigidbody2D, so
        /// nothing moves this body.
        /// </summary>
        public void AddForce(Vector3 f)
        {
            velocity += f / mass * Time.fixedDeltaTime;
        }
    }
}
