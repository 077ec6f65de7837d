// Stand-in for the Unity engine's physics (Rigidbody, Collider, Collision, Physics.Raycast,
// ConstantForce): bodies move by their velocity and every collider is a sphere.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration, Impulse }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 1, FreezeRotationZ = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime;

        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 t = transform.rotation * torque;
            angularVelocity += mode == ForceMode.Impulse ? t / mass : t * Time.deltaTime;
        }

        internal void Step(float dt)
        {
            velocity.y -= 9.81f * dt;
            velocity *= Math.Max(0, 1 - drag * dt);
            angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0)
                angularVelocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0)
                angularVelocity.z = 0;

            Vector3 p = transform.position + velocity * dt;
            if (p.y < 0)
            {
                p.y = 0;
                velocity.y = Math.Max(0, velocity.y);
            }
            transform.position = p;
            if (angularVelocity.magnitude > 0)
                transform.rotation = Quaternion.AxisAngle(angularVelocity.normalized, angularVelocity.magnitude * dt) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider sphere that the ray enters from outside within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 oc = origin - c.transform.position;
                float b = oc.x * d.x + oc.y * d.y + oc.z * d.z;
                float outside = oc.sqrMagnitude - c.radius * c.radius;
                float disc = b * b - outside;
                float t = -b - (float)Math.Sqrt(Math.Max(0, disc));
                if (outside > 0 && disc >= 0 && t >= 0 && t <= nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            }
            return !(hitInfo.collider is null);
        }
    }
}
