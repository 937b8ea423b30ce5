// Stand-in for UnityEngine.GameObject (the Unity engine is not served by a registry).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Set on prefabs: assets that are copied into the scene but never run there themselves.
        /// </summary>
        internal bool isAsset;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A RectTransform among the types takes the place of the plain Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
            : this(name, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Engine.Register(this);
            Attach(transform);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.Register(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Engine.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in t.children) Collect(child, found);
        }

        /// <summary>
        /// Compares strings only, so a tag that is not defined gives false here, whereas Unity's
        /// CompareTag reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
        }

        /// <summary>
        /// Active objects of the scene with this tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(o => !o.destroyed && o.tag == tag && Engine.InScene(o) && o.activeInHierarchy).ToArray();
    }
}
