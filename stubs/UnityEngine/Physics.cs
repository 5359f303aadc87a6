// Stand-in for the Unity engine (written for this project, not Unity's code): box colliders,
// rigidbodies that only keep their velocities, ray casts and orthographic camera rays.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every collider is a box: its object's position ± localScale/2, unrotated.</summary>
    public class Collider : Component
    {
        public bool isTrigger;

        Vector3 Min => transform.position - transform.localScale / 2;
        Vector3 Max => transform.position + transform.localScale / 2;

        internal bool Overlaps(Collider other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y &&
            Min.z < other.Max.z && other.Min.z < Max.z;

        internal bool Holds(Vector3 p) =>
            p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;

        /// <summary>The distance along the ray at which it enters the box, or infinity.</summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    /// <summary>
    /// Still a box here; Unity's MeshCollider takes the shape of its mesh.
    /// </summary>
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;

        internal Collision(Collider other) => collider = other;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);

        /// <summary>The nearest box along the ray, passing over a box that holds the ray's origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            direction = direction.normalized;
            hit = default;
            float best = float.PositiveInfinity;
            foreach (var c in Engine.ActiveColliders())
            {
                if (c.Holds(origin)) continue;
                float t = c.Entry(origin, direction);
                if (t <= maxDistance && t < best)
                {
                    best = t;
                    hit = new RaycastHit { collider = c, distance = t, point = origin + direction * t };
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>An orthographic camera: one screen pixel is 2·orthographicSize/Screen.height units.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// fieldOfView plays no part in the ray; in Unity a perspective camera's rays spread out by
        /// it.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(
            transform.position + transform.right * ((p.x - Screen.width / 2f) * UnitsPerPixel) + transform.up * ((p.y - Screen.height / 2f) * UnitsPerPixel),
            transform.forward);

        public override string ToString() => FormattableString.Invariant($"Camera fieldOfView={fieldOfView}");
    }
}
