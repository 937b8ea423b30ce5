/*
 * Session statistics: games played, a combined deaths-and-levels counter, ad statistics by
 * deaths-and-levels and by time, and the current stage.
 */
using CalsaLio.Statistics.Implementation;

namespace CalsaLio.Statistics.API
{
    public interface ISessionStatistics
    {
        int GamesPlayed { get; set; }
        int DeathsAndLevelsCount { get; set; }
        AdsDeathsAndLevelsStatistics AdsDeathsAndLevelsStatistics { get; }
        AdsTimeStatistics AdsTimeStatistics { get; }
        int CurrentStage { get; set; }
    }
}
