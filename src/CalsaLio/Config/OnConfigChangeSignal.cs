namespace CalsaLio.Config
{
    /// <summary>
    /// Raised when a config changes.
    /// </summary>
    public class OnConfigChangeSignal
    {
    }
}
