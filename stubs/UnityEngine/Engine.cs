// Stand-in for the Unity engine's player loop (the engine is not served by a registry): the host
// builds a scene in code, then calls RunFrame once a frame; Clear starts everything anew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loaded;

        internal static IReadOnlyList<GameObject> Objects => _objects;
        internal static IReadOnlyList<Component> Components => _components;

        /// <summary>
        /// Turns a built object into a prefab: an asset that Instantiate copies into the scene,
        /// which itself gets no messages and is found by no search.
        /// </summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            gameObject.isAsset = true;
            return gameObject;
        }

        /// <summary>
        /// One frame of 1/60 s: Awake and Start, fixed steps with physics, Update, coroutines,
        /// tweens, end of frame, then the destroys.
        /// </summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            if (!_loaded)
            {
                // The scene loads: every Awake runs before any Start.
                _loaded = true;
                foreach (var go in _objects.ToArray())
                {
                    if (go.transform.parent == null && InScene(go) && go.activeInHierarchy) Activate(go);
                }
            }

            foreach (var c in _components.ToArray())
            {
                if (c.awoken && !c.started && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }

            while (Time.fixedDeltaTime > 0 && Time.NextFixedStep())
            {
                SendAll("FixedUpdate");
                Physics2DWorld.Step(Time.fixedDeltaTime);
                Time.EndFixedStep();
            }

            // Only Update is sent at this step. Unity also sends LateUpdate after the coroutines
            // that wait a frame, and this loop never does.
            SendAll("Update");
            ResumeCoroutines(false);
            TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
            ResumeCoroutines(true);
            ApplyDestroys();
            Input.EndFrame();
        }

        /// <summary>
        /// Everything back to a new start: objects, time, input, tweens and prefs in memory.
        /// </summary>
        public static void Clear()
        {
            foreach (var o in _objects) o.destroyed = true;
            foreach (var c in _components) c.destroyed = true;
            _objects.Clear();
            _components.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _loaded = false;
            Time.Reset();
            Input.EndFrame();
            TweenManager.Clear();
            Physics2DWorld.Clear();
            PlayerPrefs.Reset();
        }

        internal static void Register(GameObject go) { _objects.Add(go); }
        internal static void Register(Component c) { _components.Add(c); }

        internal static bool InScene(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.isAsset && !go.destroyed;
        }

        internal static void ComponentAdded(Component c)
        {
            if (_loaded && InScene(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (!_loaded || !InScene(go)) return;
            if (active) Activate(go);
            else Deactivate(go);
        }

        /// <summary>
        /// Awake on first activation, then OnEnable, for the object and its active children.
        /// </summary>
        private static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!c.destroyed) Wake(c);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        private static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var r in _coroutines)
            {
                if (r.owner.gameObject == go) r.done = true;
            }
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        private static void SendAll(string message)
        {
            foreach (var c in _components.ToArray())
            {
                if (c.started && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, message);
            }
        }

        /// <summary>
        /// Calls the named method, public or private, declared on the component's class or its
        /// bases. Exceptions go through.
        /// </summary>
        internal static void Send(Component c, string message, object argument = null)
        {
            var method = FindMessage(c.GetType(), message, argument == null ? 0 : 1);
            // Unity logs an exception thrown by a message and goes on with the next component, but
            // here the exception leaves RunFrame. A message declared to return IEnumerator, such
            // as a Start that Unity would run as a coroutine, is only called here. Its enumerator
            // is dropped and none of its body runs.
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        private static MethodInfo FindMessage(Type type, string message, int parameters)
        {
            if (_messages.TryGetValue((type, message), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == parameters);
            }
            return _messages[(type, message)] = found;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        /// <summary>
        /// Objects destroyed here get neither OnDisable nor OnDestroy, which Unity sends to their
        /// components before removing them. Their coroutines end only because ResumeCoroutines
        /// drops those whose owner is destroyed.
        /// </summary>
        private static void ApplyDestroys()
        {
            foreach (var obj in _toDestroy.ToArray())
            {
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else obj.destroyed = true;
            }
            _toDestroy.Clear();
            _objects.RemoveAll(o => o.destroyed);
            _components.RemoveAll(c => c.destroyed);
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // Unity also refuses a coroutine on an inactive object, but it logs an error. Here the
            // caller only gets null.
            if (!owner.gameObject.activeInHierarchy) return null;
            var coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var r in _coroutines)
            {
                if (r.owner == owner && r.routine == routine) r.done = true;
            }
        }

        private static void Step(Coroutine r)
        {
            r.frame = Time.frameCount;
            if (!r.routine.MoveNext())
            {
                r.done = true;
                return;
            }
            // Only WaitForSeconds and WaitForEndOfFrame are told apart. Any other yielded value,
            // including a Coroutine or an IEnumerator that Unity would wait on until it finishes,
            // resumes the routine in the next frame after Update.
            r.wait = r.routine.Current;
            if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// After Update: those that waited a frame or their seconds, but none in the frame it last
        /// ran; at the end of the frame: those that waited for it.
        /// </summary>
        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var r in _coroutines.ToArray())
            {
                if (r.done || r.owner.destroyed || (!endOfFrame && r.frame == Time.frameCount)) continue;
                if ((r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (r.wait is WaitForSeconds && Time.time < r.resumeAt) continue;
                Step(r);
            }
            _coroutines.RemoveAll(r => r.done || r.owner.destroyed);
        }

        /// <summary>
        /// Copies the hierarchy with its components and their saved fields; references into the
        /// original point into the copy. Awake and OnEnable run at once in the scene.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (place)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            if (_loaded && InScene(copy) && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new RectTransform() : new Transform());
            copy.tag = source.tag;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (var child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A readonly field passes this test and is copied, although Unity's serializer
                    // leaves readonly fields out.
                    bool saved = f.IsPublic ? (f.Attributes & FieldAttributes.NotSerialized) == 0 : f.IsDefined(typeof(SerializeField));
                    if (saved) f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsValueType || type == typeof(string) || (type.Attributes & TypeAttributes.Serializable) == 0) return value;
            var instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, type, map);
            return instance;
        }
    }
}
