// Stand-in for Unity's physics, reduced to what the game needs: colliders with world bounds, trigger and collision
// messages from overlapping bounds (as Unity, one side needs a Rigidbody or CharacterController, and collisions a
// non-kinematic Rigidbody), Rigidbody velocity, gravity and AddForce (a body stops where it meets a solid collider).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders expose world axis-aligned boxes, most of them built by LocalBoxToWorld from the
    /// eight transformed corners of a local box. Rigidbody.Simulate steps each non-kinematic body
    /// and undoes a step that creates new solid overlaps. SendContactMessages keeps last frame's
    /// touching pairs in s_Touching to choose Enter, Stay or Exit, and sends each message to the
    /// collider's object and to its Rigidbody's object.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal bool Live => !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;

        internal Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                b.Encapsulate(transform.TransformPoint(center + corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds => LocalBoxToWorld(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * (2f * radius);
                size[direction] = Math.Max(height, 2f * radius);
                return LocalBoxToWorld(center, size);
            }
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; } = true;

        public override Bounds bounds => LocalBoxToWorld(center, new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius));

        /// <summary>
        /// In Unity, Move slides against colliders, returns CollisionFlags and updates isGrounded.
        /// This stub only shifts the position, never checks for collisions and leaves isGrounded at
        /// true.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        bool m_Sleeping;

        // Stand-in: a body sleeps once it has come to rest against a solid collider.
        public bool IsSleeping() => m_Sleeping;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        /// <summary>
        /// Velocity changes at once here. Unity applies forces during the next physics step, using
        /// the fixed timestep for Force and Acceleration, and ignores them on kinematic bodies,
        /// whereas this stub also changes a kinematic body's velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force * (Time.deltaTime / mass);
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.deltaTime;
                    break;
            }
        }

        // Moves free bodies by their velocity; a body that runs into a solid collider it did not touch before stops there.
        internal static void Simulate(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            foreach (Rigidbody rb in EngineLoop.FindObjects(typeof(Rigidbody), false).Cast<Rigidbody>().ToArray())
            {
                if (rb.isKinematic || rb.m_Destroyed)
                {
                    continue;
                }
                if (rb.useGravity)
                {
                    rb.velocity += Physics.gravity * dt;
                }
                if (rb.velocity == Vector3.zero)
                {
                    continue;
                }
                rb.m_Sleeping = false;
                Collider[] own = rb.GetComponentsInChildren<Collider>().Where(c => c.Live && !c.isTrigger).ToArray();
                Collider[] before = Physics.SolidsTouching(own, rb.transform);
                Vector3 start = rb.transform.position;
                rb.transform.position = start + rb.velocity * dt;
                if (Physics.SolidsTouching(own, rb.transform).Except(before).Any())
                {
                    rb.transform.position = start;
                    rb.velocity = Vector3.zero;
                    rb.m_Sleeping = true;
                }
            }
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    /// <summary>
    /// No constraint is applied here; unlike in Unity, the connected bodies are not held together.
    /// </summary>
    public class FixedJoint : Joint
    {
    }

    /// <summary>
    /// Carries only the other collider, whereas Unity's Collision also reports contact points,
    /// impulse and relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static Collider[] SolidsTouching(Collider[] own, Transform body)
        {
            if (own.Length == 0)
            {
                return Array.Empty<Collider>();
            }
            return EngineLoop.FindObjects(typeof(Collider), false).Cast<Collider>()
                .Where(c => c.Live && !c.isTrigger && !c.transform.IsChildOf(body) && own.Any(o => o.bounds.Intersects(c.bounds)))
                .ToArray();
        }

        internal static void ResetContacts()
        {
            s_Touching.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        static bool HasBody(Collider c) => c is CharacterController || c.attachedRigidbody != null;

        static bool IsTrigger(Collider a, Collider b) => a.isTrigger || b.isTrigger;

        // Raises OnTriggerEnter/Stay/Exit and OnCollisionEnter/Stay/Exit from this frame's overlapping bounds.
        internal static void SendContactMessages()
        {
            Collider[] all = EngineLoop.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra != null && ra == rb) || a.gameObject == b.gameObject || !(HasBody(a) || HasBody(b)))
                    {
                        continue;
                    }
                    if (!IsTrigger(a, b) && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic)))
                    {
                        continue;
                    }
                    if (a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                Send(pair.Item1, pair.Item2, s_Touching.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in s_Touching)
            {
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
                {
                    Send(pair.Item1, pair.Item2, "Exit");
                }
            }
            s_Touching = now;
        }

        static void Send(Collider a, Collider b, string phase)
        {
            if (IsTrigger(a, b))
            {
                Deliver(a, "OnTrigger" + phase, b);
                Deliver(b, "OnTrigger" + phase, a);
            }
            else
            {
                Deliver(a, "OnCollision" + phase, new Collision { collider = b });
                Deliver(b, "OnCollision" + phase, new Collision { collider = a });
            }
        }

        static void Deliver(Collider target, string message, object arg)
        {
            if (!target.Live)
            {
                return;
            }
            GameObject go = target.gameObject;
            Rigidbody body = target.attachedRigidbody;
            Call(go, message, arg);
            if (body != null && body.gameObject != go)
            {
                Call(body.gameObject, message, arg);
            }
        }

        static void Call(GameObject go, string message, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
                {
                    Messages.Call(mb, message, arg);
                }
            }
        }
    }
}
