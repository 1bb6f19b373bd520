// Stand-in for the Unity engine (UnityEngine.dll): plain physics. Rigidbodies move under their
// forces (mass 1 unless set) and gravity; box bounds that start to overlap send OnCollisionEnter
// (both solid) or OnTriggerEnter / OnTriggerExit (one a trigger) to both sides, as Unity does when
// at least one side has a Rigidbody. A solid contact stops the moving body there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum CollisionDetectionMode { Discrete, Continuous }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        internal Vector3 force;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += f / mass;
            else force += f;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds bounds
        {
            get
            {
                // Rotation is ignored, so the box stays axis-aligned. A size (2, 1, 1) box turned
                // 90° about y still spans 2 on x here, whereas Unity tests the turned box, which
                // spans 2 on z.
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.WorldPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
            Rigidbody body = other.attachedRigidbody;
            transform = body != null ? body.transform : other.transform;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform { get; }
    }

    internal static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> LiveColliders() =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        static bool Touching(Collider a, Collider b)
        {
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            return (ra != null || rb != null) && ra != rb && a.bounds.Intersects(b.bounds);
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = LiveColliders();
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || !go.activeInHierarchy || body.isKinematic) continue;
                body.velocity += body.force * (dt / body.mass) + (body.useGravity ? gravity * dt : Vector3.zero);
                body.force = Vector3.zero;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0)
                    body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
                Vector3 move = body.velocity * dt;
                int steps = body.collisionDetectionMode == CollisionDetectionMode.Continuous
                    ? Math.Max(1, (int)Math.Ceiling(move.magnitude / 0.1f)) : 1;
                for (int i = 0; i < steps; i++)
                {
                    body.transform.position += move / steps;
                    if (HitsNewSolid(body, colliders))
                    {
                        body.velocity = Vector3.zero;
                        break;
                    }
                }
            }
            Contacts(LiveColliders());
        }

        static bool HitsNewSolid(Rigidbody body, List<Collider> colliders)
        {
            foreach (Collider a in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                foreach (Collider b in colliders)
                    if (!b.isTrigger && !contacts.Contains(Pair(a, b)) && Touching(a, b)) return true;
            return false;
        }

        static (Collider, Collider) Pair(Collider a, Collider b) =>
            a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        static void Contacts(List<Collider> colliders)
        {
            HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Touching(colliders[i], colliders[j])) current.Add(Pair(colliders[i], colliders[j]));
            foreach ((Collider a, Collider b) in contacts.ToArray())
            {
                if (current.Contains((a, b))) continue;
                // A pair of two solid colliders that stops touching is dropped with no message
                // here, whereas Unity sends OnCollisionExit to both sides.
                contacts.Remove((a, b));
                if ((a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
                {
                    Notify(a, "OnTriggerExit", b);
                    Notify(b, "OnTriggerExit", a);
                }
            }
            foreach ((Collider a, Collider b) in current)
            {
                if (!contacts.Add((a, b))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Notify(a, "OnTriggerEnter", b);
                    Notify(b, "OnTriggerEnter", a);
                }
                else
                {
                    Notify(a, "OnCollisionEnter", new Collision(b));
                    Notify(b, "OnCollisionEnter", new Collision(a));
                }
            }
        }

        static void Notify(Collider own, string message, object arg)
        {
            if (own.destroyed) return;
            own.gameObject.SendMessage(message, arg);
            Rigidbody body = own.attachedRigidbody;
            if (body != null && body.gameObject != own.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }
}
