// Stand-in for the Unity engine: a plain physics step with axis-aligned boxes, triggers and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float linearDamping;
        public Vector3 linearVelocity, angularVelocity;

        /// <summary>
        /// Changes the velocity at once and ignores mass, unlike Unity, which divides the force by
        /// the body's mass and applies it at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            linearVelocity += force * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        internal bool Live => enabled && gameObject.activeInHierarchy;
        internal float Min(int axis) => transform.position[axis] - size[axis] / 2;
        internal float Max(int axis) => transform.position[axis] + size[axis] / 2;

        internal float Overlap(Collider o, int axis) => Math.Min(Max(axis) - o.Min(axis), o.Max(axis) - Min(axis));
        internal bool Overlaps(Collider o) => Overlap(o, 0) > 0 && Overlap(o, 1) > 0 && Overlap(o, 2) > 0;

        // A ray that starts inside the box does not hit it, as in the engine.
        internal bool Hit(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < Min(i) || origin[i] > Max(i)) near = float.MaxValue;
                    continue;
                }
                float t1 = (Min(i) - origin[i]) / direction[i], t2 = (Max(i) - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0 && near <= far;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (Collider c in Host.All<Collider>())
                if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(origin, direction.normalized, out float d) && d <= maxDistance)
                {
                    hitInfo = new RaycastHit { collider = c };
                    maxDistance = d;
                }
            return hitInfo.collider != null;
        }

        internal static void Simulate(float dt)
        {
            List<Collider> colliders = Host.All<Collider>().Where(c => c.enabled).ToList();
            foreach (Rigidbody rb in Host.All<Rigidbody>())
            {
                rb.linearVelocity = (rb.linearVelocity + gravity * dt) * Math.Max(0, 1 - rb.linearDamping * dt);
                rb.transform.position += rb.linearVelocity * dt;
                // Rest on non-trigger colliders: push out along the axis of least overlap.
                foreach (Collider own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == rb))
                    foreach (Collider other in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null && own.Overlaps(c)))
                    {
                        int axis = Enumerable.Range(0, 3).OrderBy(i => own.Overlap(other, i)).First();
                        Vector3 normal = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
                        float side = own.transform.position[axis] < other.transform.position[axis] ? -1 : 1;
                        rb.transform.position += normal * (side * own.Overlap(other, axis));
                        if (rb.linearVelocity[axis] * side < 0) rb.linearVelocity -= normal * rb.linearVelocity[axis];
                    }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && a.Overlaps(b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                if (a.Live && b.Live) Notify(a, message, b);
                if (a.Live && b.Live) Notify(b, message, a);
            }
            // Pairs that stop overlapping are dropped without an OnTriggerExit message, unlike
            // Unity, which sends one when a trigger contact ends.
            touching = now;
        }

        // The scripts of the collider's object and of its rigidbody's object hear of the trigger.
        static void Notify(Collider side, string message, Collider other)
        {
            foreach (GameObject g in new[] { side.gameObject, side.attachedRigidbody?.gameObject }.Where(g => g != null).Distinct())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Host.Send(m, message, other);
        }
    }
}
