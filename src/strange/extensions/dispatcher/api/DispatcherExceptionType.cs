using System;

namespace strange.extensions.dispatcher.api
{
	///Exception types may be generic to the whole module or specific.
    public enum DispatcherExceptionType
    {
        /// <summary>
        /// Error kinds raised by a dispatcher.
        /// </summary>
        NULL_FACTORY,
		ILLEGAL_CALLBACK_HANDLER
    }
}
