// Stand-in for the Unity 4 engine (not Unity's code): box colliders, rays, simple bodies that fall,
// come to rest on a box below them and ride up on it as it rises (no other collisions), the camera's
// rays, line renderers and materials. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
        // The collider's own body or a parent's.
        public Rigidbody rigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract Vector3 BoxCenter { get; }
        internal abstract Vector3 BoxSize { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => size;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; set; } = true;
        internal override Vector3 BoxCenter => Vector3.zero;
        internal override Vector3 BoxSize => new Vector3(1, 2, 1);
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // The nearest box along the ray on a layer of the mask; a ray that starts inside a box does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            direction = direction.normalized;
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Transform t = c.transform;
                Vector3 s = t.lossyScale;
                if (s.x == 0 || s.y == 0 || s.z == 0) continue;
                Quaternion inverse = Quaternion.Inverse(t.rotation);
                Vector3 o = Divide(inverse * (origin - t.position), s) - c.BoxCenter, d = Divide(inverse * direction, s), half = c.BoxSize / 2;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float h = Math.Abs(half[i]);
                    if (Math.Abs(d[i]) < 1e-9f) { miss = Math.Abs(o[i]) > h; continue; }
                    float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                }
                if (miss || axis < 0 || near > far || near < 0 || near > best) continue;
                var n = Vector3.zero;
                n[axis] = d[axis] > 0 ? -1 : 1;
                best = near;
                hitInfo = new RaycastHit { point = origin + direction * near, normal = (t.rotation * Divide(n, s)).normalized, distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }

        // The colliders whose box meets the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            Transform t = c.transform;
            Vector3 local = t.InverseTransformPoint(position) - c.BoxCenter, half = c.BoxSize / 2;
            for (int i = 0; i < 3; i++) local[i] = Math.Clamp(local[i], -Math.Abs(half[i]), Math.Abs(half[i]));
            return Vector3.Distance(t.TransformPoint(local + c.BoxCenter), position) <= radius;
        }).ToArray();

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        const float Gravity = 9.81f, Skin = 0.01f;

        // The physics step: gravity pulls the bodies down, they move and turn by their velocities, and
        // one that comes down onto a box, or that a box rises into the lower half of, stands on the
        // box's top, at rest.
        internal static void Step()
        {
            foreach (var r in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
            {
                if (r.useGravity) r.velocity.y -= Gravity * Time.fixedDeltaTime;
                Vector3 move = r.velocity * Time.fixedDeltaTime;
                // Cast down from the body's centre; its own box, which holds the start, is passed through.
                var own = r.GetComponent<Collider>();
                float half = own == null ? 0 : Math.Abs(own.BoxSize.y * r.transform.lossyScale.y) / 2;
                if (move.y < 0 && Raycast(r.transform.position, new Vector3(0, -1, 0), out var floor, half + Skin - move.y))
                {
                    move = new Vector3(0, half - floor.distance, 0);
                    r.velocity = Vector3.zero;
                }
                r.transform.position += move;
                if (r.angularVelocity != Vector3.zero)
                    r.transform.rotation = Quaternion.Euler(r.angularVelocity * (Time.fixedDeltaTime * 180 / (float)Math.PI)) * r.transform.rotation;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        public void AddForce(Vector3 force) => velocity += force * (Time.fixedDeltaTime / mass);
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.fixedDeltaTime / mass);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // The ray from the camera through a pixel, for its field of view and the screen's size.
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((pixel.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (pixel.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        public Material material => shared ??= new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }
}
