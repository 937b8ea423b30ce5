/*
 * Per-game statistics: gameplay currency added, write-only start and end times, a readable
 * duration, and Reset.
 */
namespace CalsaLio.Statistics.API
{
    public interface IGameplayStatistics
    {
        int AddedGameplayCurrency { get; set; }
        float LastGameStartTime { set; }
        float LastGameEndTime { set; }
        float LastGameDuration { get; }
        void Reset();
    }
}
