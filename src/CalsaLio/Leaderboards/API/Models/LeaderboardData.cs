namespace CalsaLio.Leaderboards.API.Data
{
    /// <summary>
    /// One row of the leaderboard.
    /// </summary>
    public class LeaderboardNodeData
    {
    }
}
