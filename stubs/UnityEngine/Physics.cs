// Stand-in for the Unity 4 engine API (not Unity itself): Rigidbody, colliders and Physics ray tests over collider bounds (no physics engine).
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }

    // Holds what is set; forces only change velocity (mass 1), nothing moves the body.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
        /// <summary>
        /// The position is ignored and no turning is added, unlike Unity, where a force applied
        /// away from the centre of mass also adds torque.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal Vector3 WorldPoint(Vector3 local)
        {
            return transform.position + transform.rotation * Vector3.Scale(local, transform.lossyScale);
        }

        internal virtual void GetBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        // Distance along the ray (direction normalised) to where it enters the collider; a ray
        // starting inside a collider does not hit it, as in Unity.
        internal virtual bool Hit(Vector3 o, Vector3 d, out float t)
        {
            Vector3 min, max;
            GetBounds(out min, out max);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (di == 0f)
                {
                    if (oi < lo || oi > hi) { t = 0f; return false; }
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            t = tmin;
            return tmax >= tmin && tmin >= 0f;
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Vector3 min, max;
            GetBounds(out min, out max);
            return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = WorldPoint(center), r = Vector3.one * WorldRadius;
            min = c - r;
            max = c + r;
        }

        internal override bool Hit(Vector3 o, Vector3 d, out float t)
        {
            Vector3 oc = o - WorldPoint(center);
            float r = WorldRadius, b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - r * r);
            t = disc < 0f ? -1f : -b - (float)Math.Sqrt(disc);
            return t >= 0f;
        }
    }

    // Axis-aligned: the box's rotation is not applied to its size.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = WorldPoint(center), e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
            min = c - e;
            max = c + e;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = ray.direction.normalized;
            Collider nearest = null;
            float best = distance;
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    float t;
                    if (col != null && col.enabled && col.Hit(ray.origin, d, out t) && t <= best)
                    {
                        best = t;
                        nearest = col;
                    }
                }
            }
            if (nearest == null) return false;
            hitInfo.point = ray.origin + d * best;
            hitInfo.distance = best;
            hitInfo.collider = nearest;
            return true;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end));
        }
    }
}
