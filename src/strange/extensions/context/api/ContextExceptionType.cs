/*
 * Context setup errors: a missing context view or a missing mediation binder.
 */
namespace strange.extensions.context.api
{
    public enum ContextExceptionType
    {
        NO_CONTEXT_VIEW,
        NO_MEDIATION_BINDER
    }
}
