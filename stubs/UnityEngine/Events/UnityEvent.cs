// Stand-ins for UnityEngine.Events (the Unity engine is not served by a registry): listeners
// added at run time, called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray()) listener();
        }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent&lt;T0&gt;, which has RemoveListener, listeners here leave only
    /// through RemoveAllListeners.
    /// </summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray()) listener(arg0);
        }
    }
}
