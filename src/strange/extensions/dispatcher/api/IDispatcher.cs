
namespace strange.extensions.dispatcher.api
{
    /// <summary>
    /// Contract for sending messages, with or without data.
    /// </summary>
    public interface IDispatcher
    {
        /// Dispatches a message.
        /// Uses type inspection to determine whether to fire
        void Dispatch(object eventType);

		/// Dispatches a message.
		/// Uses type inspection to determine whether to fire, and fires with the optional data
		void Dispatch(object eventType, object data);
    }
}
