// Stand-in for the engine (Unity 4 API, headless): colliders as boxes (axis aligned, centred on
// their transform) and the one cast the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual Bounds bounds
        {
            // This is a zero-size box at the transform's position, so a plain Collider is hit only
            // near that point; Unity's bounds enclose the collider's actual shape.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                var s = Vector3.Scale(size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
                // The box is scaled but never rotated, so a rotated BoxCollider keeps its
                // unrotated extent; Unity's bounds enclose the rotated box, and its casts use the
                // oriented shape.
                return new Bounds(transform.TransformPoint(center), s);
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        // The capsule (point1..point2, radius) swept along direction for distance: every enabled
        // collider of an active object whose box comes within radius of the swept axis.
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            var dir = direction.normalized;
            // Unity allows an unlimited distance (its default is infinity), but here the sweep
            // stops at 100000.
            float length = Math.Min(maxDistance, 100000f);
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var collider in go.GetComponents<Collider>())
                {
                    if (!collider.enabled)
                    {
                        continue;
                    }
                    var box = collider.bounds;
                    var axis = point2 - point1;
                    float bestS = axis.sqrMagnitude < 1e-10f ? 0f : ArgMin(0f, 1f, s => MinOver(0f, length, t => Distance(box, point1 + axis * s + dir * t)));
                    var axisPoint = point1 + axis * bestS;
                    float bestT = ArgMin(0f, length, t => Distance(box, axisPoint + dir * t));
                    float best = Distance(box, axisPoint + dir * bestT);
                    if (best <= radius)
                    {
                        var hit = new RaycastHit();
                        hit.collider = collider;
                        hits.Add(hit);
                    }
                }
            }
            return hits.ToArray();
        }

        // Distance to a box is convex, so a ternary search finds the minimum along a segment.
        private static float ArgMin(float a, float b, Func<float, float> f)
        {
            for (int i = 0; i < 60 && b - a > 1e-5f; i++)
            {
                float m1 = a + (b - a) / 3f;
                float m2 = b - (b - a) / 3f;
                if (f(m1) <= f(m2))
                {
                    b = m2;
                }
                else
                {
                    a = m1;
                }
            }
            return (a + b) / 2f;
        }

        private static float MinOver(float a, float b, Func<float, float> f)
        {
            return f(ArgMin(a, b, f));
        }

        private static Vector3 Closest(Bounds box, Vector3 p)
        {
            var min = box.min;
            var max = box.max;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        private static float Distance(Bounds box, Vector3 p)
        {
            return (Closest(box, p) - p).magnitude;
        }
    }
}
