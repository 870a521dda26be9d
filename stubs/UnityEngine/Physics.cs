// Stand-in for the Unity engine: plain physics. Colliders are spheres or boxes; each fixed step moves the
// rigidbodies and sends trigger/collision enter and exit messages for pairs that start or stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // world shape: a sphere (half == zero) or an oriented box
        internal virtual void Shape(out Vector3 centre, out float radius, out Vector3 half, out Quaternion rot)
        {
            centre = transform.position; radius = 0; half = Vector3.zero; rot = transform.rotation;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override void Shape(out Vector3 centre, out float r, out Vector3 half, out Quaternion rot)
        {
            Vector3 s = transform.lossyScale;
            centre = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            half = Vector3.zero; rot = transform.rotation;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override void Shape(out Vector3 centre, out float r, out Vector3 half, out Quaternion rot)
        {
            Vector3 s = transform.lossyScale;
            centre = transform.TransformPoint(center);
            half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            r = 0; rot = transform.rotation;
        }
    }

    /// <summary>Moves without being pushed back; it overlaps as a sphere of its radius.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        /// <summary>
        /// Move only adds the motion to the position, and no collider stops it. Unity's
        /// CharacterController.Move is blocked by colliders and returns CollisionFlags. The overlap
        /// shape is also simpler than Unity's capsule with a height.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
        internal override void Shape(out Vector3 centre, out float r, out Vector3 half, out Quaternion rot)
        {
            centre = transform.TransformPoint(center); r = radius; half = Vector3.zero; rot = transform.rotation;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        /// <summary>
        /// Velocity changes at once here. Unity applies added forces during the next physics step,
        /// so velocity read right after AddForce is still the old value there.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float perMass = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
            float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            velocity += force * (perMass * step);
        }

        /// <summary>
        /// There is no angular velocity, so the FreezeRotation constraints have no effect. Bodies
        /// pass through each other with no collision response, while Unity pushes non-trigger
        /// colliders apart.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly Dictionary<(int, int), (Collider a, Collider b)> contacts = new Dictionary<(int, int), (Collider, Collider)>();

        static Collider[] Active()
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
        }

        static bool Overlaps(Collider a, Collider b)
        {
            Vector3 ca, cb, ha, hb; float ra, rb; Quaternion qa, qb;
            a.Shape(out ca, out ra, out ha, out qa);
            b.Shape(out cb, out rb, out hb, out qb);
            bool boxA = ha.magnitude > 0, boxB = hb.magnitude > 0;
            if (!boxA && !boxB) return Vector3.Distance(ca, cb) <= ra + rb;
            if (boxA && boxB) return BoxesOverlap(ca, ha, qa, cb, hb, qb);
            return boxA ? SphereBox(cb, rb, ca, ha, qa) : SphereBox(ca, ra, cb, hb, qb);
        }

        static bool SphereBox(Vector3 c, float r, Vector3 bc, Vector3 half, Quaternion rot)
        {
            Vector3 p = Quaternion.Inverse(rot) * (c - bc);
            Vector3 q = new Vector3(Mathf.Clamp(p.x, -half.x, half.x), Mathf.Clamp(p.y, -half.y, half.y), Mathf.Clamp(p.z, -half.z, half.z));
            return Vector3.Distance(p, q) <= r;
        }

        // separating axis test on the six face normals
        static bool BoxesOverlap(Vector3 ca, Vector3 ha, Quaternion qa, Vector3 cb, Vector3 hb, Quaternion qb)
        {
            Vector3[] axesA = { qa * Vector3.right, qa * Vector3.up, qa * Vector3.forward };
            Vector3[] axesB = { qb * Vector3.right, qb * Vector3.up, qb * Vector3.forward };
            Vector3 d = cb - ca;
            foreach (Vector3 axis in axesA.Concat(axesB))
            {
                float pa = Math.Abs(Vector3.Dot(axesA[0], axis)) * ha.x + Math.Abs(Vector3.Dot(axesA[1], axis)) * ha.y + Math.Abs(Vector3.Dot(axesA[2], axis)) * ha.z;
                float pb = Math.Abs(Vector3.Dot(axesB[0], axis)) * hb.x + Math.Abs(Vector3.Dot(axesB[1], axis)) * hb.y + Math.Abs(Vector3.Dot(axesB[2], axis)) * hb.z;
                if (Math.Abs(Vector3.Dot(d, axis)) > pa + pb) return false;
            }
            return true;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                rb.Integrate(dt);
            Collider[] all = Active();
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody rbA = a.attachedRigidbody, rbB = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (rbA != null && rbA == rbB)) continue;
                    if (Overlaps(a, b)) now[(a.id, b.id)] = (a, b);
                }
            foreach (var pair in now.Where(p => !contacts.ContainsKey(p.Key)).ToList()) Notify(pair.Value.Item1, pair.Value.Item2, "Enter");
            foreach (var pair in contacts.Where(p => !now.ContainsKey(p.Key)).ToList())
                if (pair.Value.a && pair.Value.b && pair.Value.a.gameObject.activeInHierarchy && pair.Value.b.gameObject.activeInHierarchy)
                    Notify(pair.Value.a, pair.Value.b, "Exit");
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Messages go to every pair that starts or stops overlapping, even when neither object has
        /// a Rigidbody, and no Stay messages are sent. Unity sends trigger and collision messages
        /// only when at least one of the objects has a Rigidbody.
        /// </summary>
        static void Notify(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                if (a) Engine.Send(a.gameObject, "OnTrigger" + phase, b, true, false);
                if (b) Engine.Send(b.gameObject, "OnTrigger" + phase, a, true, false);
            }
            else
            {
                if (a) Engine.Send(a.gameObject, "OnCollision" + phase, new Collision { collider = b }, true, false);
                if (b) Engine.Send(b.gameObject, "OnCollision" + phase, new Collision { collider = a }, true, false);
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var probe = new SphereProbe(position, radius);
            return Active().Where(c => Overlaps(probe, c)).ToArray();
        }

        sealed class SphereProbe : Collider
        {
            readonly Vector3 c; readonly float r;
            public SphereProbe(Vector3 c, float r) { this.c = c; this.r = r; }
            internal override void Shape(out Vector3 centre, out float radius, out Vector3 half, out Quaternion rot)
            {
                centre = c; radius = r; half = Vector3.zero; rot = Quaternion.identity;
            }
        }

        /// <summary>
        /// A collider that contains the ray's origin is hit here at distance 0, so it wins over
        /// every other collider. Unity's Raycast does not detect colliders the origin starts
        /// inside. The hit also carries no point or distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider col in Active())
            {
                Vector3 c, half; float r; Quaternion rot;
                col.Shape(out c, out r, out half, out rot);
                float t = half.magnitude > 0 ? RayBox(ray, c, half, rot) : RaySphere(ray, c, r);
                if (t >= 0 && t < best) { best = t; hitInfo = new RaycastHit { collider = col }; }
            }
            return best < float.MaxValue;
        }

        static float RaySphere(Ray ray, Vector3 c, float r)
        {
            Vector3 m = ray.origin - c;
            float b = Vector3.Dot(m, ray.direction), k = Vector3.Dot(m, m) - r * r;
            if (k > 0 && b > 0) return -1;
            float disc = b * b - k;
            if (disc < 0) return -1;
            return Math.Max(0f, -b - (float)Math.Sqrt(disc));
        }

        static float RayBox(Ray ray, Vector3 c, Vector3 half, Quaternion rot)
        {
            Quaternion inv = Quaternion.Inverse(rot);
            Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
            float tMin = 0, tMax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) return -1; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return -1;
            }
            return tMin;
        }
    }
}
