namespace CalsaLio.Leaderboards.API.Signals
{
    /// <summary>
    /// Raised when the leaderboard changes.
    /// </summary>
    public class OnLeaderboardChangeSignal
    {
    }
}
