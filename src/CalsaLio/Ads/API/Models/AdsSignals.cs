namespace CalsaLio.Ads.API.Signals
{
    /// <summary>
    /// Raised when a fullscreen advert ends.
    /// </summary>
    public class OnAdCompleteSignal
    {
    }
}
