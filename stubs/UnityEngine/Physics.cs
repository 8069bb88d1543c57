// Stand-in for Unity's Camera and physics: a perspective projection of fieldOfView and the screen, and
// Physics.Raycast against enabled BoxColliders. No simulation runs: Rigidbody and colliders hold their
// state (AddForce changes the velocity the way one physics step would).
using System;
using System.Linq;

namespace UnityEngine
{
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
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main
        {
            get { return Engine.LiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        float PixelWidth { get { return Screen.width * rect.width; } }
        float PixelHeight { get { return Screen.height * rect.height; } }
        public float aspect { get { return PixelWidth / PixelHeight; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float halfH = v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), halfW = halfH * aspect;
            return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3((p.x - rect.x * Screen.width) / PixelWidth, (p.y - rect.y * Screen.height) / PixelHeight, p.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float halfH = l.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), halfW = halfH * aspect;
            return new Vector3((l.x / halfW + 1f) / 2f * PixelWidth + rect.x * Screen.width, (l.y / halfH + 1f) / 2f * PixelHeight + rect.y * Screen.height, l.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Only BoxCollider overrides this, so any other Collider is never hit by Physics.Raycast
        /// in this stub, whereas Unity ray-tests every collider shape.
        /// </summary>
        internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Raycast(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size / 2f, max = center + size / 2f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, mn = { min.x, min.y, min.z }, mx = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f) { if (oo[i] < mn[i] || oo[i] > mx[i]) return false; continue; }
                float t1 = (mn[i] - oo[i]) / dd[i], t2 = (mx[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits it at distance 0 here, because a negative tmin
            // is clamped to 0. Unity's raycasts do not detect a collider that contains the ray's
            // origin.
            if (tmax < Math.Max(tmin, 0f)) return false;
            distance = Math.Max(tmin, 0f);
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform { get { return gameObject.transform; } }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic, useGravity = true;
        public RigidbodyConstraints constraints;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }


    public class ConstantForce : Behaviour { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// No layer mask or trigger option is taken, so every enabled collider on an active object
        /// counts. Unity's default mask skips the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy))
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || !c.Raycast(ray, out float localT)) continue;
                    // the local parameter is along a direction that may be scaled: measure in world space
                    Vector3 o = c.transform.InverseTransformPoint(ray.origin);
                    Vector3 d = c.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
                    Vector3 point = c.transform.TransformPoint(o + d * localT);
                    float dist = Vector3.Distance(ray.origin, point);
                    if (dist <= maxDistance && dist < best) { best = dist; hitInfo = new RaycastHit { collider = c, point = point, distance = dist }; }
                }
            return hitInfo.collider != null;
        }
    }
}
