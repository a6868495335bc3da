// Stand-in for Unity's Camera (orthographic), Ray, Physics ray tests and 2D point tests against box colliders.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { (this.origin, this.direction) = (origin, direction.normalized); }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform => collider?.transform;
    }

    // Looks along +Z; the screen shows a view 2 * orthographicSize high, centred on the camera.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        // The first active scene camera tagged MainCamera, else the first active one.
        public static Camera main
        {
            get
            {
                var all = Object.FindObjectsOfType<Camera>();
                return Array.Find(all, c => c.CompareTag("MainCamera")) ?? (all.Length > 0 ? all[0] : null);
            }
        }

        public float aspect => Screen.width / (float)Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            float h = 2f * orthographicSize;
            return new Vector3(c.x + (s.x / Screen.width - 0.5f) * h * aspect, c.y + (s.y / Screen.height - 0.5f) * h, c.z + s.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            float h = 2f * orthographicSize;
            return new Vector3(((w.x - c.x) / (h * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / h + 0.5f) * Screen.height, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y)), Vector3.forward);
    }

    public abstract class Collider : Behaviour
    {
        internal abstract bool Hit(Ray ray, out float distance);
    }

    // Axis-aligned box around the transform's position, sized by the lossy scale.
    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override bool Hit(Ray ray, out float distance)
        {
            var c = transform.position;
            var s = Vector3.Scale(transform.lossyScale, size);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = c[i] - Math.Abs(s[i]) / 2, max = c[i] + Math.Abs(s[i]) / 2, o = ray.origin[i], d = ray.direction[i];
                if (d == 0 && (o < min || o > max)) far = -1;
                if (d == 0) continue;
                near = Math.Max(near, Math.Min((min - o) / d, (max - o) / d));
                far = Math.Min(far, Math.Max((min - o) / d, (max - o) / d));
            }
            distance = near;
            return far >= near && near >= 0;
        }
    }

    public static class Physics
    {
        // The nearest active box in front of the ray's origin (a box holding the origin is not hit).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.PositiveInfinity;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.Hit(ray, out var d) && d <= nearest)
                {
                    nearest = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                }
            return hitInfo.collider != null;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    // Size is in the transform's local space, so its scale and rotation apply.
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override bool OverlapPoint(Vector2 point)
        {
            var p = (Vector2)transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return isActiveAndEnabled && Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2;
        }
    }
}
