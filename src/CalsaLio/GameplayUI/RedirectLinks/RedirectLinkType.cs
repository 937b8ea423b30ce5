/*
 * Redirect link kinds, with Undefined as the zero default.
 */
namespace CalsaLio.GameplayUI.RedirectLinks
{
    public enum RedirectLinkType
    {
        Undefined,
        FacebookEvbeTia,
        MoreEvbeTia
    }
}
