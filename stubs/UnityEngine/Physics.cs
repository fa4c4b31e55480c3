// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collider and BoxCollider (Unity engine): raycasts
// against box colliders on active objects.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } }
        public Vector3 direction { get { return m_Direction; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        // Distance along the ray to where it enters the collider, or -1 when it misses.
        internal virtual float Intersect(Ray ray)
        {
            return -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Intersect(Ray ray)
        {
            // In the box's local space the ray stays a line with the same parameter.
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformVector(ray.direction);
            float[] origin = { o.x, o.y, o.z };
            float[] dir = { d.x, d.y, d.z };
            float[] half = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; ++i)
            {
                if (Mathf.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < -half[i] || origin[i] > half[i])
                        return -1f;
                    continue;
                }
                float t1 = (-half[i] - origin[i]) / dir[i];
                float t2 = (half[i] - origin[i]) / dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            if (near > far || far < 0f)
                return -1f;
            // A ray that starts inside the box hits it at distance 0 in this stub, while Unity's
            // Physics.Raycast does not report a collider that contains the ray origin.
            return near < 0f ? 0f : near;
        }
    }

    public static class Physics
    {
        // The nearest collider on an active object that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            bool hit = false;
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    float distance = collider.Intersect(ray);
                    if (distance >= 0f && distance <= best)
                    {
                        best = distance;
                        hit = true;
                        hitInfo = new RaycastHit { collider = collider, distance = distance };
                    }
                }
            }
            return hit;
        }
    }
}
