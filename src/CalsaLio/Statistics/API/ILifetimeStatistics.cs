/*
 * Lifetime counters for games, sessions, taps, ads displayed and current level; taps are stored as
 * uint.
 */
namespace CalsaLio.Statistics.API
{
    public interface ILifetimeStatistics
    {
        int GamesPlayed { get; set; }
        int SessionsCount { get; set; }
        uint TapsCount { get; set; }
        int AdsDisplayedCount { get; set; }
        int CurrentLevel { get; set; }
       
    }
}
