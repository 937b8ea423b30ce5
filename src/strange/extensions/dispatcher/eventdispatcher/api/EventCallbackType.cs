namespace strange.extensions.dispatcher.eventdispatcher.api
{
    /// Define listener callback signature types
    public enum EventCallbackType
    {
        /// Used for void(void) callbacks, such as 'void OnComplete()'
        NO_ARGUMENTS,

        /// Used for void(IEvent) callbacks, such as 'void OnComplete(IEvent evt)'
        ONE_ARGUMENT,

        /// <summary>
        /// Marks a callback whose signature matches neither form.
        /// </summary>
        NOT_FOUND
    }
}
