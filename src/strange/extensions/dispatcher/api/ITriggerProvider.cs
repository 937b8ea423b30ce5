namespace strange.extensions.dispatcher.api
{
	/// A common interface for both Contexts and (in the future) modules.
	/// Allows an entity to subscribe SignalTriggers to itself, with the caveat
	/// that the SignalTrigger fire at a particular point, for instance Context.INITIALIZE.
	public interface ITriggerProvider
	{
		/// <summary>
		/// Adds a target that is fired at a fixed point.
		/// </summary>
		void AddTriggerable(ITriggerable target);
		void RemoveTriggerable(ITriggerable target);
		/// <summary>
		/// The number of registered targets.
		/// </summary>
		int Triggerables { get; }
	}
}
