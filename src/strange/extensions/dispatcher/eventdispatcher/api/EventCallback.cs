namespace strange.extensions.dispatcher.eventdispatcher.api
{
    /// <summary>
    /// Callback for events without a payload.
    /// </summary>
    public delegate void EmptyCallback();

    /// Listener callback signature for events that include a payload
    public delegate void EventCallback(IEvent payload);
}
