// Stand-in for the game engine's physics and cameras (namespace UnityEngine). No physics engine:
// a collider is an axis-aligned box at its object's position, rays hit the nearest box, and a
// camera is orthographic.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// The box ignores the object's rotation and scale in this stub; Unity's BoxCollider turns
        /// with its transform and is scaled by the lossy scale.
        /// </summary>
        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;

        internal bool Overlaps(Collider o) =>
            Min.x <= o.Max.x && o.Min.x <= Max.x && Min.y <= o.Max.y && o.Min.y <= Max.y && Min.z <= o.Max.z && o.Min.z <= Max.z;

        // Slab test: the distance along the ray to where it enters the box.
        internal bool Hit(Ray ray, out float distance)
        {
            // A ray that starts inside a box hits it at distance 0 in this stub, while Unity's
            // raycasts do not detect colliders that contain the ray's origin.
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (System.MathF.Abs(d) < 1e-6f)
                {
                    if (o < Min[i] || o > Max[i]) near = float.MaxValue;
                    continue;
                }
                float a = (Min[i] - o) / d, b = (Max[i] - o) / d;
                near = System.MathF.Max(near, System.MathF.Min(a, b));
                far = System.MathF.Min(far, System.MathF.Max(a, b));
            }
            distance = near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// The motion is applied whole in this stub, with no collision or sliding as in Unity's
        /// CharacterController.Move.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var c in Engine.Colliders().ToArray())
                if (c.Hit(ray, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d };
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float UnitsPerPixel => orthographicSize * 2 / Screen.height;

        public Ray ScreenPointToRay(Vector3 position) => new Ray(
            transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, 0),
            transform.rotation * Vector3.forward);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
        }
    }

    /// <summary>A screen rectangle: the transform's x and y as screen fractions, plus pixelInset.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }
}
