using strange.extensions.mediation.api;

namespace strange.extensions.context.api
{
	/// The Unity view class that hooks into Contexts.
	/// It likely makes sense to implement IContextView in an abstract class that customizes the Context in a specific way.
    public interface IContextView : IView
	{
		/// The Unity view that maps to a context
		IContext context{get;set;}
	}
}
