// Stand-ins for the engine's attributes the scripts carry (the Unity engine is not served by a registry).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as part of the object's saved state, which Instantiate copies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// Only named by a field; nothing computes with it.
    /// </summary>
    public struct Plane { }

    public struct Bounds
    {
        public Vector3 size;
    }
}
