// Stand-in for the Unity engine's physics (UnityEngine): rigid bodies with gravity, drag and forces, box colliders
// swept over each step, and the touch messages they send. No rotation is integrated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only two modes here; Unity also has Acceleration and Impulse, and its numeric values differ.
    /// </summary>
    public enum ForceMode
    {
        Force,
        VelocityChange
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.VelocityChange ? force : force * (Time.deltaTime / mass);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += mode == ForceMode.VelocityChange ? torque : torque * (Time.deltaTime / mass);
        }

        // The upwards modifier lowers the centre of the blast, so bodies fly up as well as out.
        public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier)
        {
            Vector3 away = position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = away.magnitude;
            if (distance > 0 && distance < radius)
            {
                AddForce(away * (force * (1 - distance / radius) / distance));
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 min, max;

        /// <summary>
        /// The box comes from position and scale alone, axis-aligned and ignoring rotation and
        /// parent scale; Unity's colliders turn with the object and use its world scale.
        /// </summary>
        internal void Fit(bool grow)
        {
            Vector3 half = transform.localScale * 0.5f, p = transform.position;
            Vector3 low = p - half, high = p + half;
            min = grow ? new Vector3(Math.Min(min.x, low.x), Math.Min(min.y, low.y), Math.Min(min.z, low.z)) : low;
            max = grow ? new Vector3(Math.Max(max.x, high.x), Math.Max(max.y, high.y), Math.Max(max.z, high.z)) : high;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        public const float gravity = -9.81f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                c.Fit(false);
                Vector3 near = new Vector3(Math.Clamp(position.x, c.min.x, c.max.x), Math.Clamp(position.y, c.min.y, c.max.y), Math.Clamp(position.z, c.min.z, c.max.z));
                if ((near - position).magnitude <= radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.Live())
            {
                Collider c = go.GetComponent<Collider>();
                if (c != null)
                {
                    all.Add(c);
                }
            }
            return all;
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            foreach (Collider c in colliders)
            {
                c.Fit(false);
            }
            HashSet<Collider> moving = new HashSet<Collider>();
            foreach (GameObject go in Engine.Live())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null)
                {
                    continue;
                }
                bool frozenY = (rb.constraints & RigidbodyConstraints.FreezePositionY) != 0;
                rb.velocity.y = frozenY ? 0 : rb.velocity.y + gravity * dt;
                rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                rb.angularVelocity *= Math.Max(0, 1 - rb.angularDrag * dt);
                rb.position += rb.velocity * dt;
                Collider own = go.GetComponent<Collider>();
                if (own != null)
                {
                    own.Fit(true);
                    moving.Add(own);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((moving.Contains(a) || moving.Contains(b)) && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b);
                            Touch(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        static void Touch(Collider self, Collider other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && self.gameObject.activeInHierarchy)
                {
                    // Only enter messages are sent here; Unity also sends stay and exit messages,
                    // which never arrive.
                    Engine.Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { collider = other });
                }
            }
        }
    }
}
