using UnityEngine;

namespace strange.extensions.context.api
{
    /// A set of required Context key objects.
    /// Used by Context.GetComponent<T>(ContextKeys.SomeKey) (or similar).
    public enum ContextKeys
    {
        /// The Context instance
        CONTEXT = 0,

        /// The mapped ContextView
        CONTEXT_VIEW = 1,

        /// The Context event dispatcher
        CONTEXT_DISPATCHER = 2,

        /// The event dispatcher shared by all contexts
        CROSS_CONTEXT_DISPATCHER = 3
    }
}
