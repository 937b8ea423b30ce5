// Stand-ins for the StrangeIoC types that the first commit's interfaces name (the library is not
// served by a registry); nothing calls them.
namespace strange.extensions.mediation.api
{
    public interface IView { }
}

namespace strange.extensions.context.api
{
    public interface IContext { }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public interface IEventDispatcher { }
}

namespace strange.extensions.pool.impl
{
    public class Pool<T> { }
}
