// Stand-in for the engine's physics: plain axis-aligned boxes. A Rigidbody moves by its velocity,
// gravity and forces at each fixed step; solid contacts stop it and raise OnCollisionEnter/Stay/
// Exit, overlaps with triggers raise OnTriggerEnter/Stay/Exit; Raycast tests the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 force;

        public void AddForce(Vector3 f) { force += f; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// IsSleeping always returns false and WakeUp does nothing here. In Unity, a body at rest
        /// falls asleep, and IsSleeping reports that until the body is woken.
        /// </summary>
        public bool IsSleeping() { return false; }
        public void WakeUp() { }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal abstract Bounds LocalBox { get; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    Rigidbody r = t.go.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal Bounds WorldBox
        {
            get
            {
                Bounds b = LocalBox;
                Vector3 s = transform.lossyScale;
                Vector3 size = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z));
                return new Bounds(transform.TransformPoint(b.center), size);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        /// <summary>
        /// The capsule is treated as its bounding box, radius*2 wide and deep and at least radius*2
        /// tall, while Unity collides with its rounded ends. For example, radius 0.5 and height 2
        /// give a 1 by 2 by 1 box.
        /// </summary>
        internal override Bounds LocalBox
        {
            get { return new Bounds(center, new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2)); }
        }
    }

    /// <summary>
    /// Collision carries only the other collider, without the contact points or relative velocity
    /// that Unity provides.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { Rigidbody r = rigidbody; return r != null ? r.gameObject : collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>
        /// The direction is kept as given, while Unity normalizes it. Raycast distances here are
        /// therefore in multiples of the direction's length, so a direction of length 2 halves
        /// them.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>
    /// RaycastHit holds only the collider and distance, without the point and normal that Unity
    /// fills in.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>Highest ledge a moving body climbs instead of stopping, standing in for sloped ground.</summary>
        public static float stepOffset = 0.3f;
        const float ContactSkin = 0.02f;

        static readonly bool[,] ignored = new bool[32, 32];
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> collisionPairs = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignored[a, b] = ignored[b, a] = ignore; }

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col) colliders.Add(col);
            if (c is Rigidbody r) bodies.Add(r);
        }

        internal static void Clear()
        {
            colliders.Clear();
            bodies.Clear();
            triggerPairs.Clear();
            collisionPairs.Clear();
        }

        static bool Live(Component c) { return !c.destroyed && c.go.activeInHierarchy; }
        static bool Live(Collider c) { return c.enabled && !c.destroyed && c.go.activeInHierarchy; }
        static bool Layers(Collider a, Collider b) { return !ignored[a.go.layer & 31, b.go.layer & 31]; }
        /// <summary>A body meets a solid when any of its colliders' layers meets the solid's.</summary>
        static bool Layers(List<Collider> shape, Collider s) { return shape.Exists(c => Layers(c, s)); }

        /// <summary>
        /// Only x and y are tested, so boxes at any depth along z still touch, unlike Unity's 3D
        /// physics. Step likewise moves along z without any collision.
        /// </summary>
        static bool Overlap(Bounds a, Bounds b, float skin)
        {
            return a.min.x < b.max.x + skin && b.min.x < a.max.x + skin
                && a.min.y < b.max.y + skin && b.min.y < a.max.y + skin;
        }

        internal static void Step(float dt)
        {
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            List<Collider> live = colliders.Where(Live).ToList();
            var owner = live.ToDictionary(c => c, c => c.attachedRigidbody);

            foreach (Rigidbody body in bodies.ToArray())
            {
                if (!Live(body) || body.isKinematic) continue;
                Vector3 v = body.velocity + body.force / body.mass * dt;
                body.force = Vector3.zero;
                if (body.useGravity) v += gravity * dt;
                if (body.drag > 0) v *= 1f / (1f + body.drag * dt);
                List<Collider> shape = live.Where(c => !c.isTrigger && owner[c] == body).ToList();
                List<Collider> solids = live.Where(c => !c.isTrigger && owner[c] != body).ToList();
                Vector3 move = v * dt;
                if (shape.Count > 0)
                {
                    Transform t = body.transform;
                    Bounds box = Union(shape);
                    Vector3 push = Depenetrate(box, solids, shape);
                    if (push.y > 0 && v.y < 0) v.y = 0;
                    box.center += push;
                    Vector3 pos = t.position + push;
                    float dx = Sweep(box, solids, shape, move.x, 0);
                    if (dx != move.x)
                    {
                        float rise = StepUp(box, solids, shape, move.x, v.y);
                        if (rise > 0) { dx = move.x; pos.y += rise; box.center += new Vector3(0, rise, 0); }
                        else v.x = 0;
                    }
                    box.center += new Vector3(dx, 0, 0);
                    float dy = Sweep(box, solids, shape, move.y, 1);
                    if (dy != move.y) v.y = 0;
                    t.position = new Vector3(pos.x + dx, pos.y + dy, pos.z + move.z);
                }
                else body.transform.position += move;
                body.velocity = v;
            }
            Contacts(live.Where(Live).ToList(), owner);
        }

        static Bounds Union(List<Collider> shape)
        {
            Vector3 min = shape[0].WorldBox.min, max = shape[0].WorldBox.max;
            foreach (Collider c in shape.Skip(1))
            {
                Bounds b = c.WorldBox;
                min = new Vector3(Math.Min(min.x, b.min.x), Math.Min(min.y, b.min.y), Math.Min(min.z, b.min.z));
                max = new Vector3(Math.Max(max.x, b.max.x), Math.Max(max.y, b.max.y), Math.Max(max.z, b.max.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>The shortest shift that takes the box out of a solid it sank into, as a moving platform pushes.</summary>
        static Vector3 Depenetrate(Bounds box, List<Collider> solids, List<Collider> self)
        {
            foreach (Collider s in solids)
            {
                if (!Layers(self, s)) continue;
                Bounds o = s.WorldBox;
                if (!Overlap(box, o, -0.001f)) continue;
                float ox = Math.Min(box.max.x - o.min.x, o.max.x - box.min.x);
                float oy = Math.Min(box.max.y - o.min.y, o.max.y - box.min.y);
                if (Math.Min(ox, oy) > 0.5f) continue;
                if (oy <= ox) return new Vector3(0, box.center.y >= o.center.y ? o.max.y - box.min.y : o.min.y - box.max.y, 0);
                return new Vector3(box.center.x >= o.center.x ? o.max.x - box.min.x : o.min.x - box.max.x, 0, 0);
            }
            return Vector3.zero;
        }

        /// <summary>How far the box can go along one axis before it meets a solid it was not already inside.</summary>
        static float Sweep(Bounds box, List<Collider> solids, List<Collider> self, float d, int axis)
        {
            if (d == 0) return 0;
            Vector3 shift = axis == 0 ? new Vector3(d, 0, 0) : new Vector3(0, d, 0);
            Bounds moved = new Bounds(box.center + shift, box.size);
            foreach (Collider s in solids)
            {
                if (!Layers(self, s)) continue;
                Bounds o = s.WorldBox;
                // Only what lies across the path counts: a wall merely touched at the side lets
                // the body move along it.
                bool across = axis == 0
                    ? moved.min.y < o.max.y - 0.001f && o.min.y < moved.max.y - 0.001f
                    : moved.min.x < o.max.x - 0.001f && o.min.x < moved.max.x - 0.001f;
                if (!across || !Overlap(moved, o, 0) || Overlap(box, o, -0.001f)) continue;
                float limit = axis == 0
                    ? (d > 0 ? o.min.x - box.max.x : o.max.x - box.min.x)
                    : (d > 0 ? o.min.y - box.max.y : o.max.y - box.min.y);
                if (d > 0 ? limit < d : limit > d) d = d > 0 ? Math.Max(0, limit) : Math.Min(0, limit);
            }
            return d;
        }

        /// <summary>The lift that puts a body walking on the ground onto a low static ledge, or 0.</summary>
        static float StepUp(Bounds box, List<Collider> solids, List<Collider> self, float dx, float vy)
        {
            if (vy > 0.5f) return 0;
            Bounds moved = new Bounds(box.center + new Vector3(dx, 0, 0), box.size);
            float rise = 0;
            foreach (Collider s in solids)
            {
                if (!Layers(self, s) || s.attachedRigidbody != null) continue;
                Bounds o = s.WorldBox;
                if (!Overlap(moved, o, 0) || Overlap(box, o, -0.001f)) continue;
                float r = o.max.y - box.min.y;
                if (r > stepOffset) return 0;
                rise = Math.Max(rise, r + 0.001f);
            }
            Bounds lifted = new Bounds(moved.center + new Vector3(0, rise, 0), moved.size);
            foreach (Collider s in solids)
                if (Layers(self, s) && Overlap(lifted, s.WorldBox, -0.001f) && !Overlap(box, s.WorldBox, -0.001f)) return 0;
            return rise;
        }

        static void Contacts(List<Collider> live, Dictionary<Collider, Rigidbody> owner)
        {
            var triggers = new HashSet<(Collider, Collider)>();
            var collisions = new HashSet<(Collider, Collider)>();
            var boxes = live.Select(c => (c, b: c.WorldBox)).OrderBy(x => x.b.min.x).ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count && boxes[j].b.min.x <= boxes[i].b.max.x + ContactSkin; j++)
                {
                    Collider a = boxes[i].c, b = boxes[j].c;
                    Rigidbody ra = owner[a], rb = owner[b];
                    if (ra == rb || !Layers(a, b)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (Overlap(boxes[i].b, boxes[j].b, 0)) triggers.Add(Key(a, b));
                    }
                    else if ((ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)
                             && Overlap(boxes[i].b, boxes[j].b, ContactSkin))
                        collisions.Add(Key(a, b));
                }
            }
            foreach (var p in triggers) SendTrigger(p, triggerPairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", owner);
            foreach (var p in triggerPairs) if (!triggers.Contains(p) && Live(p.Item1) && Live(p.Item2)) SendTrigger(p, "OnTriggerExit", owner);
            foreach (var p in collisions) SendCollision(p, collisionPairs.Contains(p) ? "OnCollisionStay" : "OnCollisionEnter", owner);
            foreach (var p in collisionPairs) if (!collisions.Contains(p) && Live(p.Item1) && Live(p.Item2)) SendCollision(p, "OnCollisionExit", owner);
            triggerPairs = triggers;
            collisionPairs = collisions;
        }

        static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);
        }

        static void SendTrigger((Collider, Collider) p, string message, Dictionary<Collider, Rigidbody> owner)
        {
            Deliver(p.Item1.go, message, p.Item2);
            Rigidbody r1 = owner.TryGetValue(p.Item1, out Rigidbody x) ? x : null;
            if (r1 != null && r1.go != p.Item1.go) Deliver(r1.go, message, p.Item2);
            Deliver(p.Item2.go, message, p.Item1);
            Rigidbody r2 = owner.TryGetValue(p.Item2, out Rigidbody y) ? y : null;
            if (r2 != null && r2.go != p.Item2.go) Deliver(r2.go, message, p.Item1);
        }

        static void SendCollision((Collider, Collider) p, string message, Dictionary<Collider, Rigidbody> owner)
        {
            Rigidbody r1 = owner.TryGetValue(p.Item1, out Rigidbody x) ? x : null;
            Rigidbody r2 = owner.TryGetValue(p.Item2, out Rigidbody y) ? y : null;
            Deliver(r1 != null ? r1.go : p.Item1.go, message, new Collision { collider = p.Item2 });
            Deliver(r2 != null ? r2.go : p.Item2.go, message, new Collision { collider = p.Item1 });
        }

        static void Deliver(GameObject g, string message, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Invoke(mb, message, arg);
        }

        /// <summary>
        /// A ray whose origin lies inside a box hits it at distance 0, while Unity does not report
        /// colliders that contain the origin. Intersect checks only x and y, so the z of both ray
        /// and boxes is ignored.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in colliders)
            {
                if (!Live(c) || (layerMask & (1 << c.go.layer)) == 0) continue;
                if (Intersect(ray, c.WorldBox, out float dist) && dist <= maxDistance && dist < hit.distance)
                    hit = new RaycastHit { collider = c, distance = dist };
            }
            return hit.collider != null;
        }

        static bool Intersect(Ray ray, Bounds b, out float dist)
        {
            float tmin = 0, tmax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y }, d = { ray.direction.x, ray.direction.y };
            float[] lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            dist = tmin;
            return tmin <= tmax;
        }
    }
}
