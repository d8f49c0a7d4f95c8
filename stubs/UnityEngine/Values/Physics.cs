// Stand-in for the Unity engine (UnityEngine.Physics, Physics2D, LayerMask, colliders, rigidbodies): overlap queries test the enabled colliders of active objects by their shapes (rotation ignored); no simulation runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers; any other name gets the next free user layer (8..31) when first met.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        int m_Mask;
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (names)
            {
                int i = Array.IndexOf(names, layerName);
                if (i >= 0) return i;
                // A name not yet listed is given the next empty slot from 8 up and then keeps that
                // layer, unlike Unity, which returns -1 for any name not set in the project's
                // layer settings.
                for (i = 8; i < names.Length; i++)
                    if (names[i] == null) { names[i] = layerName; return i; }
                return -1;
            }
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        protected Vector3 Scale { get { var s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        // Squared distance from a point to this collider's shape (0 inside).
        internal virtual float SqrDistance(Vector3 p) { var b = bounds; return (Vector3.Max(b.min, Vector3.Min(p, b.max)) - p).sqrMagnitude; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Scale));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { var s = Scale; return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius));
        internal override float SqrDistance(Vector3 p) { float d = Math.Max(0, Vector3.Distance(p, transform.TransformPoint(center)) - WorldRadius); return d * d; }
    }

    /// <summary>
    /// These three collider types have empty bodies here, so they have no shape properties and
    /// their bounds are a zero-size box at the transform position. Overlap queries therefore match
    /// them only at that point, unlike Unity, which uses their real capsule, mesh or terrain shape.
    /// </summary>
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }
    public class TerrainCollider : Collider { }
    public class PhysicMaterial : Object { }

    /// <summary>
    /// Rigidbody has no members in this stub. Unity's Rigidbody carries mass, velocity and other
    /// physics state.
    /// </summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        internal static T[] Overlap<T>(Func<T, bool> hit, int layerMask) where T : Component
        {
            var list = new List<T>();
            foreach (var c in Object.FindObjectsOfType<T>())
                if (c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && hit(c)) list.Add(c);
            return list.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            Overlap<Collider>(c => c.enabled && c.SqrDistance(position) <= radius * radius, layerMask);

        /// <summary>
        /// The orientation argument is ignored here, so the query box stays axis-aligned, unlike
        /// Unity, which rotates the box by orientation.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = -1)
        {
            var q = new Bounds(center, halfExtents * 2);
            return Overlap<Collider>(c =>
            {
                if (!c.enabled) return false;
                var b = c.bounds;
                return b.min.x <= q.max.x && b.max.x >= q.min.x && b.min.y <= q.max.y && b.max.y >= q.min.y && b.min.z <= q.max.z && b.max.z >= q.min.z
                    && (!(c is SphereCollider) || c.SqrDistance(Vector3.Max(q.min, Vector3.Min(b.center, q.max))) <= 0);
            }, layerMask);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        protected Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        protected Vector2 WorldCenter => transform.TransformPoint(offset);
        public virtual Bounds bounds => new Bounds(WorldCenter, Vector3.zero);
        internal virtual float SqrDistance(Vector2 p) { var b = bounds; return ((Vector2)Vector3.Max(b.min, Vector3.Min(new Vector3(p.x, p.y, b.center.z), b.max)) - p).sqrMagnitude; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds { get { var c = WorldCenter; return new Bounds(new Vector3(c.x, c.y, transform.position.z), Vector2.Scale(size, Scale)); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        float WorldRadius => radius * Math.Max(Scale.x, Scale.y);
        public override Bounds bounds { get { var c = WorldCenter; return new Bounds(new Vector3(c.x, c.y, transform.position.z), Vector3.one * (2 * WorldRadius)); } }
        internal override float SqrDistance(Vector2 p) { float d = Math.Max(0, Vector2.Distance(p, WorldCenter) - WorldRadius); return d * d; }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        Vector2 World(Vector2 local) => transform.TransformPoint(local + offset);
        public override Bounds bounds
        {
            get
            {
                if (points.Length == 0) return base.bounds;
                Vector2 lo = World(points[0]), hi = lo;
                foreach (var p in points) { var w = World(p); lo = Vector2.Min(lo, w); hi = Vector2.Max(hi, w); }
                return new Bounds(new Vector3((lo.x + hi.x) / 2, (lo.y + hi.y) / 2, transform.position.z), hi - lo);
            }
        }
        // 0 inside the polygon, else the squared distance to its nearest edge.
        internal override float SqrDistance(Vector2 p)
        {
            if (points.Length == 0) return float.MaxValue;
            bool inside = false; float best = float.MaxValue;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = World(points[i]), b = World(points[j]);
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
                var ab = b - a; float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
                best = Math.Min(best, (a + ab * t - p).sqrMagnitude);
            }
            return inside ? 0 : best;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Physics.Overlap<Collider2D>(c => c.enabled && c.SqrDistance(point) <= radius * radius, layerMask);
    }
}
