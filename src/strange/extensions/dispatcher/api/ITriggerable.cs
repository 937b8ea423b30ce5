namespace strange.extensions.dispatcher.api
{
	/// A common interface for both Dispatcher and Command Binder. Meant to allow 
	/// transparent assignment of triggering to either Signals or Commands.
    public interface ITriggerable
	{
		//Fires a dispatch with strongly typed data
		bool Trigger<T>(object data);

		//Fires a dispatch using provided key
		bool Trigger(object key, object data);
	}
}
