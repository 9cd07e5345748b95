// Stand-in for the Unity engine: plain physics. Colliders are axis-aligned boxes in world space; overlapping pairs
// with a trigger get OnTriggerEnter/Stay/Exit each fixed step; Raycast tests the boxes. Rigidbody records what is asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Physics only runs trigger overlap tests and box raycasts: Step checks every pair of enabled
    /// colliders as world-space boxes, remembers which pairs overlap from one step to the next, and
    /// sends Enter, Stay or Exit to each side and to its Rigidbody's object. Capsules are tested as
    /// the box that encloses them. Raycasts return the nearest box the ray enters within the
    /// distance and layer mask, triggers included.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Collider : Component
    {
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool isTrigger { get; set; }
        public Bounds bounds { get { Physics.WorldBox(this, out var min, out var max); return new Bounds((min + max) * 0.5f, max - min); } }
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1; // 0 x, 1 y, 2 z
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = radius * 2f, h = Math.Max(height, d);
            s = direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
        }
    }

    /// <summary>
    /// Unlike Unity, nothing here is simulated: velocity, mass and useGravity change nothing, and
    /// AddForce only appends to forces, which Step never reads.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        /// <summary>Forces asked for (world space), in order.</summary>
        internal readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { forces.Add((force, mode)); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { forces.Add((transform.TransformDirection(force), mode)); }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;

        static readonly HashSet<(Collider, Collider)> s_pairs = new HashSet<(Collider, Collider)>();

        static bool Live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static List<Collider> LiveColliders()
        {
            var l = new List<Collider>();
            foreach (var o in Engine.FindObjects(typeof(Collider))) { var c = (Collider)o; if (c.enabled) l.Add(c); }
            return l;
        }

        internal static void WorldBox(Collider c, out Vector3 min, out Vector3 max)
        {
            c.LocalBox(out var center, out var size);
            var t = c.transform;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                var p = t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        // One physics step: trigger messages for pairs of overlapping boxes where either is a trigger.
        internal static void Step()
        {
            var cols = LiveColliders();
            var mins = new Vector3[cols.Count]; var maxs = new Vector3[cols.Count];
            for (int i = 0; i < cols.Count; i++) WorldBox(cols[i], out mins[i], out maxs[i]);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    // Pairs with no trigger are skipped, so no OnCollision messages are ever sent.
                    // Unlike Unity, which sends trigger messages only when one side has a
                    // Rigidbody, a pair here needs no Rigidbody at all.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (!Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
                    var key = a.m_id < b.m_id ? (a, b) : (b, a);
                    now.Add(key);
                }
            foreach (var p in now)
            {
                string msg = s_pairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
                if (Live(p.Item1) && Live(p.Item2)) Notify(p.Item1, p.Item2, msg);
            }
            foreach (var p in s_pairs)
                if (!now.Contains(p) && Live(p.Item1) && Live(p.Item2)) Notify(p.Item1, p.Item2, "OnTriggerExit");
            s_pairs.Clear();
            foreach (var p in now) s_pairs.Add(p);
        }

        // As in Unity, the message goes to the collider's object and to the object of its Rigidbody (if another).
        static void Notify(Collider a, Collider b, string msg)
        {
            Deliver(a, msg, b);
            if (Live(a) && Live(b)) Deliver(b, msg, a);
        }

        static void Deliver(Collider c, string msg, Collider other)
        {
            var go = c.gameObject;
            Send(go, msg, other);
            for (var t = go.transform; t != null; t = t.m_parent)
                foreach (var comp in t.m_gameObject.m_components)
                    if (comp is Rigidbody)
                    {
                        if (t.m_gameObject != go) Send(t.m_gameObject, msg, other);
                        return;
                    }
        }

        static void Send(GameObject go, string msg, Collider other)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed && Messages.Has(mb.GetType(), msg)) Messages.Call(mb, msg, other);
        }

        internal static void Forget(Component c)
        {
            if (c is Collider col) s_pairs.RemoveWhere(p => p.Item1 == (object)col || p.Item2 == (object)col);
        }
        internal static void Reset() { s_pairs.Clear(); }

        // ---- raycasts against the boxes
        // Slab test; a ray starting inside a box does not hit it (as in Unity).
        static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float tmin = 0f, tmax = float.MaxValue; t = 0f;
            if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) return false;
            for (int a = 0; a < 3; a++)
            {
                float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
                float mn = a == 0 ? min.x : a == 1 ? min.y : min.z, mx = a == 0 ? max.x : a == 1 ? max.y : max.z;
                if (Math.Abs(da) < 1e-9f) { if (oa < mn || oa > mx) return false; continue; }
                float t1 = (mn - oa) / da, t2 = (mx - oa) / da;
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f) return hits;
            Vector3 d = direction.normalized;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                WorldBox(c, out var min, out var max);
                if (RayBox(origin, d, min, max, out float t) && t <= maxDistance)
                    hits.Add(new RaycastHit { m_Collider = c, distance = t, point = origin + d * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask).Count > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, maxDistance, layerMask);
        }
    }
}
