namespace CalsaLio.Score
{
    /// <summary>
    /// Current and best score change signals.
    /// </summary>
    public class OnCurrentScoreChangeSignal
    {
    }

    public class OnBestScoreChangeSignal
    {
    }
}
