// Stand-in for the game engine's physics, plain: rigid bodies move under gravity, forces and drag;
// box colliders (rotation ignored) meet when they overlap. The first step of an overlap sends
// OnTriggerEnter when either is a trigger, else OnCollisionEnter; a moving body that meets a
// static collider is stopped on that axis and put back out of it. Two moving bodies pass through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        Vector3 m_force;
        Vector3 m_torque;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;

        /// <summary>Every body weighs 1: a force acts over the step, an impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) m_force += force;
            else velocity += force;
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) m_torque += torque;
            else angularVelocity += torque;
        }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }

        internal void Move(float dt)
        {
            Vector3 v = velocity + m_force * dt;
            if (useGravity) v += Physics.gravity * dt;
            velocity = v * Mathf.Max(0f, 1f - drag * dt);
            angularVelocity = (angularVelocity + m_torque * dt) * Mathf.Max(0f, 1f - angularDrag * dt);
            transform.position += velocity * dt;
            transform.localEulerAngles += angularVelocity * (Mathf.Rad2Deg * dt);
            m_force = Vector3.zero;
            m_torque = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
        internal Vector3 extents
        {
            get {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Only Enter messages come from these contacts: this stub sends no Stay or Exit message,
        /// unlike Unity, which sends both.
        /// </summary>
        static readonly HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody>();
            var colliders = new List<BoxCollider>();
            foreach (GameObject node in Engine.objects) {
                if (!node.activeInHierarchy) continue;
                foreach (Component c in node.m_components) {
                    if (c is Rigidbody body) bodies.Add(body);
                    if (c is BoxCollider box && box.enabled) colliders.Add(box);
                }
            }
            foreach (Rigidbody body in bodies) body.Move(dt);

            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA == bodyB) continue;
                    Vector3 gap = Overlap(a, b);
                    if (gap.x < -1e-4f || gap.y < -1e-4f || gap.z < -1e-4f) continue;
                    touching.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (bodyA == null || bodyB == null)) PutBack(bodyA ?? bodyB, bodyA == null ? a : b, bodyA == null ? b : a, gap);
                    if (s_contacts.Contains((a, b))) continue;
                    if (trigger) {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    } else {
                        Tell(a, "OnCollisionEnter", new Collision { collider = b });
                        Tell(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            }
            s_contacts.Clear();
            s_contacts.UnionWith(touching);
        }

        /// <summary>How far the boxes reach into each other on each axis; negative where apart.</summary>
        static Vector3 Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.worldCenter - b.worldCenter;
            Vector3 e = a.extents + b.extents;
            return new Vector3(e.x - Math.Abs(d.x), e.y - Math.Abs(d.y), e.z - Math.Abs(d.z));
        }

        /// <summary>Moves the body out of the static box along the axis of least overlap and stops it there.</summary>
        static void PutBack(Rigidbody body, BoxCollider fixedBox, BoxCollider movingBox, Vector3 gap)
        {
            Vector3 d = movingBox.worldCenter - fixedBox.worldCenter;
            Vector3 v = body.velocity;
            Vector3 push = Vector3.zero;
            if (gap.x <= gap.y && gap.x <= gap.z) { push.x = Math.Sign(d.x) * gap.x; if (v.x * d.x < 0) v.x = 0f; }
            else if (gap.y <= gap.z) { push.y = Math.Sign(d.y) * gap.y; if (v.y * d.y < 0) v.y = 0f; }
            else { push.z = Math.Sign(d.z) * gap.z; if (v.z * d.z < 0) v.z = 0f; }
            body.velocity = v;
            body.transform.position += push;
        }

        static void Tell(Collider self, string message, object other)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject target in targets) {
                foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
                    // A disabled behaviour is not told in this stub, unlike Unity, which also
                    // sends collision and trigger messages to disabled behaviours.
                    if (behaviour.m_awoken && behaviour.isActiveAndEnabled) Engine.Send(behaviour, message, other);
                }
            }
        }
    }
}
