// Stand-in for the Unity engine: plain physics on axis-aligned boxes, for this project's colliders, controller and falling bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Movers sweep axis by axis against other colliders' boxes. Step drops rigidbodies lowest
    /// first, then sends enter and exit messages for trigger pairs whose overlap changed since its
    /// last call; Reset forgets those pairs.
    /// </summary>
    public struct Bounds
    {
        public Vector3 min, max;

        // Touching, or overlapping by less than a hair, is not overlapping.
        internal bool Overlaps(Bounds o)
        {
            for (int axis = 0; axis < 3; axis++)
                if (min[axis] > o.max[axis] - 1e-4f || o.min[axis] > max[axis] - 1e-4f)
                    return false;
            return true;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Every collider here is a unit shape stretched by its transform, while Unity's box and
        /// sphere colliders have their own size or radius and centre, which this stub lacks.
        /// </summary>
        internal virtual Vector3 halfSize => new Vector3(0.5f, 0.5f, 0.5f);

        internal virtual bool round => false;

        // The axis-aligned box around the collider's transformed shape.
        public Bounds bounds
        {
            get
            {
                Vector3 centre = transform.TransformPoint(Vector3.zero), half = Vector3.zero;
                for (int j = 0; j < 3; j++)
                {
                    Vector3 unit = Vector3.zero;
                    unit[j] = 1;
                    Vector3 column = (transform.TransformPoint(unit) - centre) * halfSize[j];
                    for (int i = 0; i < 3; i++)
                        half[i] += round ? column[i] * column[i] : Math.Abs(column[i]);
                }
                if (round)
                    half = new Vector3(MathF.Sqrt(half.x), MathF.Sqrt(half.y), MathF.Sqrt(half.z));
                return new Bounds { min = centre - half, max = centre + half };
            }
        }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        internal override bool round => true;
    }

    public class MeshCollider : Collider
    {
        public bool convex;

        internal override bool round => true;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Here the controller is a box 1 by 2 by 1, whereas Unity's controller is a capsule.
        /// </summary>
        internal override Vector3 halfSize => new Vector3(0.5f, 1f, 0.5f);

        /// <summary>
        /// Returns nothing, unlike Unity's Move, which returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += Physics.Sweep(this, motion, out bool landed);
            isGrounded = landed;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static Dictionary<long, (Collider a, Collider b)> touching = new Dictionary<long, (Collider, Collider)>();

        // Moves one axis at a time, stopped by the solid colliders outside the mover that it did not already overlap
        // (when the step began, where the bounds from then are given).
        internal static Vector3 Sweep(Collider self, Vector3 motion, out bool landed, Dictionary<Collider, Bounds> before = null)
        {
            Bounds b = self.bounds;
            Bounds Before(Collider c) => before != null && before.TryGetValue(c, out var start) ? start : c.bounds;
            var blockers = Engine.Live<Collider>().Where(c => !c.isTrigger && !c.transform.IsChildOf(self.transform) && !Before(c).Overlaps(Before(self)))
                .Select(c => c.bounds).ToList();
            Vector3 moved = Vector3.zero;
            landed = false;
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                if (d == 0) continue;
                Bounds path = b;
                if (d > 0) path.max[axis] += d;
                else path.min[axis] += d;
                foreach (var o in blockers.Where(o => o.Overlaps(path)))
                {
                    d = d > 0 ? Math.Min(d, o.min[axis] - b.max[axis]) : Math.Max(d, o.max[axis] - b.min[axis]);
                    landed |= axis == 1 && motion.y < 0;
                }
                b.min[axis] += d;
                b.max[axis] += d;
                moved[axis] = d;
            }
            return moved;
        }

        // Falls the bodies, lowest first so that none is stopped by where the one below it was, then tells each side of
        // every trigger pair that starts or stops overlapping.
        internal static void Step()
        {
            var bodies = Engine.Live<Rigidbody>().OrderBy(b => b.transform.position.y).ToList();
            var before = bodies.Count == 0 ? null : Engine.Live<Collider>().ToDictionary(c => c, c => c.bounds);
            foreach (var body in bodies)
            {
                body.velocity += gravity * Time.deltaTime;
                Vector3 motion = body.velocity * Time.deltaTime;
                bool landed = false;
                var own = body.GetComponent<Collider>();
                if (own != null && own.enabled)
                    motion = Sweep(own, motion, out landed, before);
                body.transform.position += motion;
                if (landed) body.velocity.y = 0;
            }

            var colliders = Engine.Live<Collider>().ToList();
            var boxes = colliders.Select(c => c.bounds).ToList();
            var now = new Dictionary<long, (Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], c = colliders[j];
                    // No Rigidbody is needed for trigger messages here, unlike Unity, where one of
                    // the pair must have one.
                    if ((a.isTrigger || c.isTrigger) && a.transform.root != c.transform.root && boxes[i].Overlaps(boxes[j]))
                        now[((long)Math.Min(a.id, c.id) << 32) | (uint)Math.Max(a.id, c.id)] = (a, c);
                }
            // OnTriggerStay is never sent, unlike Unity.
            foreach (var pair in now.Where(p => !touching.ContainsKey(p.Key)).ToList())
                Tell(pair.Value, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.ContainsKey(p.Key)).ToList())
                if (Running(pair.Value.a) && Running(pair.Value.b))
                    Tell(pair.Value, "OnTriggerExit");
            touching = now;
        }

        static bool Running(Collider c) => !c.destroyed && c.enabled && c.gameObject.live;

        static void Tell((Collider a, Collider b) pair, string message)
        {
            foreach (var m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, message, pair.b);
            foreach (var m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, message, pair.a);
        }

        internal static void Reset() => touching.Clear();

        // The nearest collider along the ray, leaving out those it starts inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            Vector3 dir = direction.normalized;
            foreach (var c in Engine.Live<Collider>())
            {
                // The ray meets each collider's bounding box rather than its shape, as Unity
                // would.
                Bounds b = c.bounds;
                float near = 0, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    if (Math.Abs(dir[axis]) < 1e-9f)
                    {
                        if (origin[axis] < b.min[axis] || origin[axis] > b.max[axis]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (b.min[axis] - origin[axis]) / dir[axis], t2 = (b.max[axis] - origin[axis]) / dir[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = origin + dir * near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
