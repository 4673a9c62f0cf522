// Stand-in for the Unity engine's physics parts the game uses: Rigidbody (gravity, velocity, constraints,
// detectCollisions) and trigger colliders (sphere, box) whose overlaps send OnTriggerEnter/OnTriggerExit.
// Not Unity's source; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 4, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public bool detectCollisions { get; set; } = true;

        internal void Step(float dt)
        {
            Vector3 v = velocity;
            if (useGravity) v.y -= 9.81f * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            velocity = v;
            if (v.sqrMagnitude > 0f) transform.position += v * dt;
        }
    }

    public class Collider : Component
    {
        static int nextId;
        [NonSerialized] internal readonly int id = ++nextId;
        public bool enabled { get; set; } = true;
        public Vector3 center { get; set; }

        internal Vector3 WorldCenter => transform.ToWorld(center);
        internal virtual float BoundingRadius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override float BoundingRadius => WorldRadius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal Vector3 HalfExtents
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal override float BoundingRadius => HalfExtents.magnitude;
    }

    // One physics step: bodies move, then overlapping colliders get their trigger messages (once per contact).
    internal static class PhysicsStep
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Run(float dt)
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in FrameLoop.objects.ToArray())
            {
                if (!FrameLoop.IsLive(go) || !go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null) rb.Step(dt);
                if (rb != null && !rb.detectCollisions) continue;
                foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) colliders.Add(col);
            }

            var now = new HashSet<(Collider, Collider)>();
            var centers = colliders.ConvertAll(c => c.WorldCenter);
            var radii = colliders.ConvertAll(c => c.BoundingRadius);
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    float r = radii[i] + radii[j];
                    if ((centers[i] - centers[j]).sqrMagnitude > r * r || !Overlap(a, b)) continue;
                    now.Add(a.id < b.id ? (a, b) : (b, a));
                }

            var valid = new HashSet<Collider>(colliders);
            foreach (var pair in new List<(Collider, Collider)>(contacts))
            {
                if (now.Contains(pair)) continue;
                contacts.Remove(pair);
                // a contact lost because a collider was switched off or removed ends without a message
                if (valid.Contains(pair.Item1) && valid.Contains(pair.Item2)) Tell(pair, "OnTriggerExit");
            }
            foreach (var pair in now)
                if (contacts.Add(pair)) Tell(pair, "OnTriggerEnter");
        }

        static void Tell((Collider a, Collider b) pair, string message)
        {
            SendTo(pair.a, pair.b, message);
            SendTo(pair.b, pair.a, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) FrameLoop.Send(mb, message, other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float r = sa.WorldRadius + sb.WorldRadius;
                return (sa.WorldCenter - sb.WorldCenter).sqrMagnitude <= r * r;
            }
            if (a is BoxCollider ba && b is BoxCollider bb) return BoxBox(ba, bb);
            if (a is SphereCollider s1 && b is BoxCollider b1) return SphereBox(s1, b1);
            if (a is BoxCollider b2 && b is SphereCollider s2) return SphereBox(s2, b2);
            return false;
        }

        static bool SphereBox(SphereCollider s, BoxCollider b)
        {
            Vector3 p = Quaternion.Inverse(b.transform.rotation) * (s.WorldCenter - b.WorldCenter);
            Vector3 e = b.HalfExtents;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, -e.x, e.x), Mathf.Clamp(p.y, -e.y, e.y), Mathf.Clamp(p.z, -e.z, e.z));
            float r = s.WorldRadius;
            return (p - q).sqrMagnitude <= r * r;
        }

        // separating axis test of two oriented boxes
        static bool BoxBox(BoxCollider a, BoxCollider b)
        {
            Quaternion ra = a.transform.rotation, rb = b.transform.rotation;
            Vector3[] A = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
            Vector3[] B = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
            Vector3 ea = a.HalfExtents, eb = b.HalfExtents;
            Vector3 d = b.WorldCenter - a.WorldCenter;
            var axes = new List<Vector3>(A);
            axes.AddRange(B);
            foreach (Vector3 u in A) foreach (Vector3 w in B) axes.Add(Vector3.Cross(u, w));
            foreach (Vector3 l in axes)
            {
                if (l.sqrMagnitude < 1e-8f) continue;
                float pa = ea.x * Math.Abs(Vector3.Dot(A[0], l)) + ea.y * Math.Abs(Vector3.Dot(A[1], l)) + ea.z * Math.Abs(Vector3.Dot(A[2], l));
                float pb = eb.x * Math.Abs(Vector3.Dot(B[0], l)) + eb.y * Math.Abs(Vector3.Dot(B[1], l)) + eb.z * Math.Abs(Vector3.Dot(B[2], l));
                if (Math.Abs(Vector3.Dot(d, l)) > pa + pb) return false;
            }
            return true;
        }
    }
}
