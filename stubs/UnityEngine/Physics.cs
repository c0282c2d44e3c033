// Stand-in for the engine (UnityEngine), which can't be had here: an orthographic camera, box
// colliders sized by their transform, and ray casts along the camera's view.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>
        /// Returns the first camera on any active object, whereas Unity's Camera.main returns the
        /// first enabled camera tagged MainCamera, so an untagged camera is found here but not in
        /// Unity.
        /// </summary>
        public static Camera main { get { Camera[] cameras = FindObjectsOfType<Camera>(); return cameras.Length > 0 ? cameras[0] : null; } }

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        Vector3 HalfView() { return new Vector3(orthographicSize * aspect, orthographicSize, 1); }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 half = HalfView();
            return transform.position + new Vector3((p.x / pixelWidth * 2 - 1) * half.x, (p.y / pixelHeight * 2 - 1) * half.y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 half = HalfView(), d = p - transform.position;
            return new Vector3((d.x / half.x + 1) / 2 * pixelWidth, (d.y / half.y + 1) / 2 * pixelHeight, d.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }

    public static class Physics
    {
        // Hits the nearest box whose front face the ray crosses; rays run along z, as the camera's do.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float t = (p.z - s.z / 2 - ray.origin.z) / ray.direction.z;
                Vector3 at = ray.origin + ray.direction * t;
                if (t >= 0 && t <= distance && Math.Abs(at.x - p.x) <= s.x / 2 && Math.Abs(at.y - p.y) <= s.y / 2)
                {
                    distance = t;
                    hitInfo.collider = c;
                    hitInfo.point = at;
                    hitInfo.distance = t;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
