/*
 * Context events; START is the only member.
 */
namespace strange.extensions.context.api
{
    public enum ContextEvent
    {
        START
    }
}
