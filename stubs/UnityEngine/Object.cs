// Stand-in for UnityEngine.Object (the Unity engine is not served by a registry): a destroyed
// object compares equal to null, Instantiate copies a whole hierarchy, Destroy waits for the end
// of the frame.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, default, default);

        /// <summary>
        /// Keeps the original's local position, rotation and scale under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Engine.Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Engine.Clone(original, parent, true, position, rotation);

        /// <summary>
        /// The first component of type T on an active object of the scene, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.Components)
            {
                if (c is T found && !c.destroyed && Engine.InScene(c.gameObject) && c.gameObject.activeInHierarchy)
                    return found;
            }
            return null;
        }
    }
}
