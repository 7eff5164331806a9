// Stand-in for the Unity engine's physics: axis-aligned box colliders, rigidbodies with gravity and
// push-out, trigger and collision messages, and raycasts against the boxes. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Step moves every rigidbody by gravity and velocity, pushes solid rigidbody boxes out of
    /// other solid boxes along their axis of least overlap, then compares the pairs touching now
    /// with those kept in touching from the last Step to send Enter, Stay or Exit messages; Raycast
    /// scans the same box list.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Size => Vector3.zero;
        internal Vector3 Min => transform.position - Size / 2;
        internal Vector3 Max => transform.position + Size / 2;
    }

    /// <summary>An axis-aligned box of this size centred on the transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Size => size;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        /// <summary>
        /// Velocity changes at once here, by force / mass × a fixed 0.02, whereas Unity's AddForce
        /// in its default force mode acts at the next physics step and scales by the fixed time
        /// step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force / mass * 0.02f; }
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.scene.SelectMany(g => g.components.OfType<Collider>()).ToList();

        /// <summary>Overlap of the two boxes along each axis; negative where they are apart.</summary>
        static Vector3 Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max, o = default;
            for (int i = 0; i < 3; i++) o[i] = Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]);
            return o;
        }

        static int LeastAxis(Vector3 o) => o.x <= o.y && o.x <= o.z ? 0 : o.y <= o.z ? 1 : 2;

        /// <summary>Unit axis of least overlap, pointing from the other box to the receiver.</summary>
        static Vector3 Normal(Collider receiver, Collider other)
        {
            int axis = LeastAxis(Overlap(receiver, other));
            var n = Vector3.zero;
            n[axis] = receiver.transform.position[axis] >= other.transform.position[axis] ? 1 : -1;
            return n;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var rb in Host.scene.Select(g => g.rigidbody).Where(r => r != null))
            {
                if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
                rb.transform.position = rb.transform.position + rb.velocity * dt;
            }
            foreach (var body in colliders.Where(c => !c.isTrigger && c.rigidbody != null))
                foreach (var other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    var o = Overlap(body, other);
                    if (o.x <= 1e-5f || o.y <= 1e-5f || o.z <= 1e-5f) continue;
                    int axis = LeastAxis(o);
                    var n = Normal(body, other);
                    body.transform.position = body.transform.position + n * o[axis];
                    var v = body.rigidbody.velocity;
                    if (v[axis] * n[axis] < 0) { v[axis] = 0; body.rigidbody.velocity = v; }
                }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
                    var o = Overlap(a, b);
                    if (o.x > -0.01f && o.y > -0.01f && o.z > -0.01f) now.Add((a, b));
                }
            var events = new List<(Collider, Collider, string)>();
            foreach (var p in now) events.Add((p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter"));
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1.gameObject.inScene && p.Item2.gameObject.inScene) events.Add((p.Item1, p.Item2, "Exit"));
            touching = now;
            foreach (var (a, b, phase) in events)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Guard(() => a.gameObject.Invoke("OnTrigger" + phase, b, true));
                    Host.Guard(() => b.gameObject.Invoke("OnTrigger" + phase, a, true));
                }
                else
                {
                    var toA = new Collision { collider = b, contacts = new[] { new ContactPoint { normal = Normal(a, b) } } };
                    var toB = new Collision { collider = a, contacts = new[] { new ContactPoint { normal = Normal(b, a) } } };
                    Host.Guard(() => a.gameObject.Invoke("OnCollision" + phase, toA, true));
                    Host.Guard(() => b.gameObject.Invoke("OnCollision" + phase, toB, true));
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        /// <summary>The nearest non-trigger box the ray meets within maxDistance; a box holding the
        /// origin is left out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float best = float.MaxValue;
            // Trigger boxes are never hit in this stub, whereas Unity's Raycast by default also
            // hits trigger colliders.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 min = c.Min, max = c.Max;
                double near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    inside &= origin[i] > min[i] && origin[i] < max[i];
                    if (Math.Abs(d[i]) < 1e-9) { if (origin[i] < min[i] || origin[i] > max[i]) near = far + 1; continue; }
                    double t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near >= best) continue;
                best = (float)near;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
