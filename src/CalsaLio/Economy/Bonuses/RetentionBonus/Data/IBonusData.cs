/*
 * Describes one retention bonus: its id, seconds to claim, amount and collecting strategy, plus an
 * icon that is looked up through the economy model passed in.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
    public interface IBonusData
    {
        string ID { get; }
        int SecondsToClaim { get; }
        int Amount { get; }
        ICollectBonus CollectingStrategy { get; }
        Sprite GetIcon(IEconomyModel economy);
    }
}
