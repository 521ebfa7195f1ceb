// Stand-in for the engine's physics and navigation: rigidbodies integrate forces (no gravity: there is no
// ground), raycasts hit the world boxes of enabled colliders, nav agents walk straight to their destination.
// Trigger and collision messages are sent by the host with SendMessage, as the physics engine would.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        /// <summary>
        /// The position is ignored, so no torque is added, unlike Unity, where a force off the
        /// centre of mass also turns the body.
        /// </summary>
        public void AddForceAtPosition(Vector3 f, Vector3 position) { force += f; }
        public void AddRelativeForce(Vector3 f) { force += transform.TransformDirection(f); }
        public void AddRelativeTorque(Vector3 t) { torque += transform.TransformDirection(t); }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity = (velocity + force * (dt / mass)) * Mathf.Clamp01(1 - drag * dt);
                angularVelocity += torque * (dt / mass);
                if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
                if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
                if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
                if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
                if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
                if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
                transform.position += velocity * dt;
                if (angularVelocity.sqrMagnitude > 0)
                    transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Behaviour
    {
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class CapsuleCollider : Collider { }

    public class CharacterJoint : Component { }

    /// <summary>What a collision message carries; the host makes one from the other object.</summary>
    public class Collision
    {
        readonly GameObject other;
        public Collision(GameObject other) { this.other = other; }
        public GameObject gameObject { get { return other; } }
        public Transform transform { get { return other.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    Vector3 center = go.transform.TransformPoint(col.LocalCenter);
                    // Every collider except BoxCollider is tested as a unit box scaled by
                    // lossyScale. Enter also treats the box as lined up with the world axes,
                    // ignoring the object's rotation. Unity instead uses each collider's real
                    // shape and orientation.
                    Vector3 s = Vector3.Scale(col.LocalSize, go.transform.lossyScale);
                    Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
                    float d = Enter(origin - center, dir, half);
                    if (d > 0 && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { point = origin + dir * d, distance = d };
                    }
                }
            }
            return best < float.PositiveInfinity;
        }

        /// <summary>Distance along the ray to where it enters the box; 0 or less when it misses or starts inside.</summary>
        static float Enter(Vector3 o, Vector3 d, Vector3 half)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        public void Stop() { destination = null; velocity = Vector3.zero; }

        internal void Step(float dt)
        {
            velocity = Vector3.zero;
            if (!destination.HasValue || dt <= 0) return;
            Vector3 toTarget = destination.Value - transform.position;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance) return;
            velocity = toTarget.normalized * speed;
            transform.position += toTarget.normalized * Math.Min(speed * dt, distance);
        }
    }
}
