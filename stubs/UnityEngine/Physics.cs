// Stand-in for the 3D physics engine: axis-aligned box colliders, ray casts against them and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual bool GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // Rotation is ignored: the box stays axis-aligned.
        internal override bool GetBounds(out Vector3 min, out Vector3 max)
        {
            var scale = transform.lossyScale;
            var world_center = transform.position + new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
            var half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f;
            min = world_center - half;
            max = world_center + half;
            return true;
        }
    }

    /// <summary>
    /// Only the collider and the distance are filled in here, while Unity's hit also reports the
    /// point, the normal and more.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            var hits = CastAll(origin, direction, maxDistance, layerMask);
            hit = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask)
        {
            var hits = CastAll(origin, direction, maxDistance, layerMask);
            // These hits come sorted nearest first, while Unity leaves the order of
            // RaycastNonAlloc results undefined.
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = hits[i];
            return count;
        }

        private static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float max_distance, int layer_mask)
        {
            var hits = new List<RaycastHit>();
            float length = direction.magnitude;
            if (length == 0f) return hits;
            var dir = direction * (1f / length);
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (layer_mask & (1 << box.gameObject.layer)) == 0) continue;
                box.GetBounds(out var min, out var max);
                if (SlabTest(origin, dir, min, max, out float distance) && distance <= max_distance)
                    hits.Add(new RaycastHit { collider = box, distance = distance });
            }
            // OrderBy is stable, so equal distances keep hierarchy order.
            return hits.OrderBy(h => h.distance).ToList();
        }

        private static bool SlabTest(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = At(origin, axis), d = At(dir, axis), lo = At(min, axis), hi = At(max, axis);
                if (d == 0f)
                {
                    if (o < lo || o > hi) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // A ray starting inside a box does not hit it, as in the engine.
            return near <= far && near >= 0f;
        }

        // Called once a frame by Host.Step: pairs with a trigger that start or stop overlapping get messages.
        internal static void UpdateTriggers()
        {
            var colliders = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // No Rigidbody is needed here, whereas Unity sends trigger messages only when
                    // one collider of the pair has a Rigidbody. OnTriggerStay is never sent here.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            foreach (var pair in _touching.Where(p => !now.Contains(p)).ToList()) Send(pair, "OnTriggerExit");
            foreach (var pair in now.Where(p => !_touching.Contains(p)).ToList()) Send(pair, "OnTriggerEnter");
            _touching = now;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            a.GetBounds(out var a_min, out var a_max);
            b.GetBounds(out var b_min, out var b_max);
            for (int axis = 0; axis < 3; axis++)
                if (At(a_max, axis) <= At(b_min, axis) || At(b_max, axis) <= At(a_min, axis)) return false;
            return true;
        }

        private static float At(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        private static void Send((Collider a, Collider b) pair, string message)
        {
            if (pair.a) Host.SendMessage(pair.a.gameObject, message, pair.b);
            if (pair.b) Host.SendMessage(pair.b.gameObject, message, pair.a);
        }
    }
}
