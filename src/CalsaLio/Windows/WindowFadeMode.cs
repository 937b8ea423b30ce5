/*
 * Window fade options: none, fade or full.
 */
namespace CalsaLio.Windows
{
    public enum WindowFadeMode
    {
        None,
        Fade,
        Full
    }
}
