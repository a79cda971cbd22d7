// Stand-in for Unity's physics: colliders and rigidbodies as data, box ray casts, host-delivered contacts.
namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public bool isKinematic, detectCollisions = true;
        public RigidbodyInterpolation interpolation;
    }

    // A collider's box: its size (or radius) around its centre, scaled by the object's world scale.
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        internal virtual Vector3 Size => Vector3.one;
        internal virtual Vector3 Center => Vector3.zero;

        /// <summary>
        /// Unlike Unity, which tests each collider's real shape and rotation, this stub gives every
        /// collider a box aligned to the world axes. The transform moves the centre, but the size
        /// is only scaled and never rotated, so capsules and wheels are treated as boxes too.
        /// </summary>
        internal void Box(out Vector3 center, out Vector3 half)
        {
            center = transform.TransformPoint(Center);
            Vector3 s = Vector3.Scale(Size, transform.lossyScale) * 0.5f;
            half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Size => size;
        internal override Vector3 Center => center;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size => new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius);
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f, suspensionDistance = 0.3f;
        internal override Vector3 Size => Vector3.one * (2f * radius);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest enabled collider whose box the ray enters
        // (a ray starting inside a box does not hit it, as in Unity).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                c.Box(out Vector3 center, out Vector3 half);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i) - Axis(center, i), h = Axis(half, i), di = Axis(d, i);
                    if (Mathf.Abs(di) < 1e-9f)
                    {
                        if (o < -h || o > h) far = -1f;
                        continue;
                    }
                    float a = (-h - o) / di, b = (h - o) / di;
                    near = Mathf.Max(near, Mathf.Min(a, b));
                    far = Mathf.Min(far, Mathf.Max(a, b));
                }
                if (near >= 0f && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Host.Collide forwards here: triggers if either collider is a trigger, else collisions, to both objects.
        internal static void Deliver(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponentInChildren<Collider>(), cb = b.GetComponentInChildren<Collider>();
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                a.SendMessage("OnTriggerEnter", cb);
                b.SendMessage("OnTriggerEnter", ca);
                return;
            }
            a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
            b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
        }
    }
}
