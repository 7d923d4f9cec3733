// Stand-in for Unity's physics and navigation, plainly: sphere colliders with trigger and collision
// messages, ray casts, rigid bodies that move by their velocity (no gravity), NavMeshAgent that
// walks straight to its destination, and CharacterController.Move, which solid colliders hold up.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual float Radius => 0.5f;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~0;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        internal static void Reset() => touching.Clear();

        /// <summary>One fixed step: bodies move, then overlapping pairs get their messages.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                rb.Move(dt);
            var all = Colliders().Select(c => (c, body: c.attachedRigidbody, at: c.transform.position)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    if (a.c.gameObject == b.c.gameObject || (a.body != null && a.body == b.body)) continue;
                    float r = a.c.Radius + b.c.Radius;
                    if ((a.at - b.at).sqrMagnitude <= r * r) now.Add((a.c, b.c));
                }
            // Unity sends these messages only when at least one collider of the pair has a
            // Rigidbody, and it also sends OnCollisionStay and OnCollisionExit. This stub needs no
            // body on either side and sends only OnCollisionEnter for solid pairs.
            foreach (var (a, b) in now)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    string msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    if (a.Live && b.Live) Engine.Send(a.gameObject, msg, b);
                    if (a.Live && b.Live) Engine.Send(b.gameObject, msg, a);
                }
                else if (!touching.Contains((a, b)))
                {
                    Vector3 rel = Velocity(a) - Velocity(b);
                    if (a.Live && b.Live) Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel });
                    if (a.Live && b.Live) Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel });
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
                if ((a.isTrigger || b.isTrigger) && a.Live && b.Live)
                {
                    Engine.Send(a.gameObject, "OnTriggerExit", b);
                    Engine.Send(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        static Vector3 Velocity(Collider c) => c.attachedRigidbody != null ? c.attachedRigidbody.velocity : Vector3.zero;

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers);

        /// <summary>The nearest collider whose sphere the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 oc = origin - c.transform.position;
                float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - c.Radius * c.Radius, disc = b * b - q;
                if (q <= 0 || disc < 0) continue;
                float t = -b - Mathf.Sqrt(disc);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hit = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hit.collider != null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f);
            if (constraints == RigidbodyConstraints.FreezePositionY) velocity.y = 0;
        }
        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
        public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }

        internal void Move(float dt)
        {
            if (isKinematic) return;
            if (constraints == RigidbodyConstraints.FreezePositionY) velocity.y = 0;
            // angularVelocity is never applied, so bodies keep their rotation, while Unity's
            // physics turns them by it each step.
            transform.position += velocity * dt;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public Vector3 destination;
        bool hasPath, stopped;

        /// <summary>
        /// Here the agent always counts as on the mesh and every destination is accepted. Unity
        /// reports false when the agent is not placed on a NavMesh, and its SetDestination can
        /// fail.
        /// </summary>
        public bool isOnNavMesh => true;
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        internal static void MoveAll()
        {
            foreach (NavMeshAgent a in Object.FindObjectsOfType<NavMeshAgent>())
                if (a.enabled && a.hasPath && !a.stopped) a.Advance(a.speed * Time.deltaTime);
        }

        void Advance(float step)
        {
            Vector3 to = destination - transform.position;
            if (to.magnitude <= step) { transform.position = destination; return; }
            transform.position += to.normalized * step;
            to.y = 0;
            // The agent faces its heading at once. Unity's agent turns toward it at angularSpeed
            // degrees per second, a field this stub never reads.
            if (to.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(to);
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Moves the transform; a downward move into a solid collider keeps its height, grounded.</summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            isGrounded = motion.y < 0 && Physics.Colliders().Any(c => !c.isTrigger && c.gameObject != gameObject
                && (c.transform.position - transform.position).magnitude <= c.Radius + Radius);
            if (isGrounded) transform.position -= new Vector3(0, motion.y, 0);
        }
    }
}
