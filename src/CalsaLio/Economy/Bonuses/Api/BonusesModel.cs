/*
 * Declares two bonus contracts: a single bonus item that supplies its data, collects, and checks
 * whether a customization is in it, and a model that checks membership across all bonuses.
 */
using CalsaLio.API;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IBonusItemModel
    {
        void Init();
        RetentionBonus.Data.IBonusData GetBonusData();
        void CollectItem();
        bool IsItemInBonus(CustomizationID id);
    }

    public interface IBonusesModel
    {
        bool IsItemInBonuses(CustomizationID id);
    }
}
