using System;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	///Exception types may be generic to the whole module or specific.
    public enum EventDispatcherExceptionType
    {
        /// Listener added or removed with an EVENT_KEY value of null
        EVENT_KEY_NULL,

        /// An event dispatch was attempted with an event key that does not match the data type it carries
        EVENT_TYPE_MISMATCH,

        /// An event dispatch failed because the listener attempted to execute but threw an exception
        TARGET_INVOCATION
    }
}
