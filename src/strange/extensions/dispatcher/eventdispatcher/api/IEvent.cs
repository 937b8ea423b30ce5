
namespace strange.extensions.dispatcher.eventdispatcher.api
{
	//IEvent is the default implementation of payload for the IEventDispatcher family.
	//It will very likely make sense to reimplement it on a per-use basis. As long as you
	//implement IEvents target, type and data, you'll be good to go.
    public interface IEvent
    {
        /// A key that this event is dispatched under.
        /// Used to determine whether target has a listener for this instance.
        object type { get; set; }

		/// The source object for the event
		IEventDispatcher target { get;set; }
		
		/// An optional data payload
        object data { get; set; }
	}
}
