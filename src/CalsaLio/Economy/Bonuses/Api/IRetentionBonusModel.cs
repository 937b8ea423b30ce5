/*
 * Retention bonus item that adds timer-update and bonus-change signals, seconds left to collect,
 * and a refresh whose flag can keep progress.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IRetentionBonusModel : IBonusItemModel
    {
        RetentionBonusTimerUpdateSignal OnTimerUpdate { get; }
        RetentionBonusChangedSignal OnChangeBonus { get; }
        int SecondsToCollect { get; }
        void Refresh(bool keepProgress = false);
    }
}
