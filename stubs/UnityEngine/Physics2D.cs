// Stand-ins for the engine's 2D physics (the Unity engine is not served by a registry): dynamic
// bodies integrate forces into their transforms, and boxes that start to overlap get
// OnTriggerEnter2D on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Mass 1 and no gravity of its own; angular velocity in degrees per second.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        private Vector2 _force;
        private float _torque;

        public RigidbodyType2D bodyType { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        /// <summary>
        /// Mass is fixed at 1 here, whereas Unity's Rigidbody2D lets it be set through its mass
        /// property.
        /// </summary>
        private const float Mass = 1;

        /// <summary>
        /// That of a solid box the size of the body's collider, or 1 without one.
        /// </summary>
        public float inertia
        {
            get
            {
                var box = GetComponent<BoxCollider2D>();
                if (box == null) return 1;
                var size = box.WorldSize;
                return Math.Max(0.0001f, Mass * (size.x * size.x + size.y * size.y) / 12f);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / Mass;
            else _force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / inertia * (float)(180 / Math.PI);
            else _torque += torque;
        }

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += _force / Mass * dt;
                // No drag slows the body here, whereas Unity applies each body's angular drag,
                // 0.05 by default.
                angularVelocity += _torque / inertia * (float)(180 / Math.PI) * dt;
                transform.position += (Vector3)(velocity * dt);
                transform.rotation = transform.rotation * Quaternion.Euler(0, 0, angularVelocity * dt);
            }
            _force = Vector2.zero;
            _torque = 0;
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>
    /// An axis-aligned box of size, scaled by the transform, around the transform's position.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 _size = Vector2.one;

        public Vector2 size { get => _size; set => _size = value; }

        internal Vector2 WorldSize
        {
            get
            {
                var scale = transform.lossyScale;
                return new Vector2(Math.Abs(_size.x * scale.x), Math.Abs(_size.y * scale.y));
            }
        }
    }

    internal static class Physics2DWorld
    {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> _touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step(float dt)
        {
            var live = Engine.Components.Where(c => c.awoken && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
            foreach (var body in live.OfType<Rigidbody2D>()) body.Step(dt);

            var boxes = live.OfType<BoxCollider2D>().ToArray();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    // Any two overlapping live boxes count here, whereas Unity sends
                    // OnTriggerEnter2D only when one collider is a trigger and one of them has a
                    // Rigidbody2D.
                    if (!Overlap(boxes[i], boxes[j])) continue;
                    var pair = (boxes[i], boxes[j]);
                    touching.Add(pair);
                    if (!_touching.Contains(pair)) entered.Add(pair);
                }
            }
            _touching = touching;

            foreach (var (a, b) in entered)
            {
                Notify(a, b);
                Notify(b, a);
            }
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position;
            Vector2 sa = a.WorldSize, sb = b.WorldSize;
            return Math.Abs(pa.x - pb.x) * 2 < sa.x + sb.x && Math.Abs(pa.y - pb.y) * 2 < sa.y + sb.y;
        }

        private static void Notify(BoxCollider2D self, BoxCollider2D other)
        {
            foreach (var c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && self.gameObject.activeInHierarchy) Engine.Send(c, "OnTriggerEnter2D", other);
            }
        }

        internal static void Clear() { _touching.Clear(); }
    }
}
