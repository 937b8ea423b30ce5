/*
 * Economy contract for soft currency and customization items. Soft currency is read and written
 * through one property and has icons and a change signal. Customization items are unlocked,
 * activated and queried by CustomizationID, with signals for unlock, activation and failed unlock.
 * The active item is looked up by a category string, and HasCustomizationItems reports whether any
 * items exist.
 */
using CalsaLio.API;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using UnityEngine;

namespace CalsaLio.Economy
{
    public interface IEconomyModel
    {
        OnSoftCurrencySignal OnSoftCurrency { get; }
        OnCustomizationUnlockedSignal OnCustomizationUnlocked { get; }
        OnCustomizationActivatedSignal OnCustomizationActivated { get; }
        OnCustomizationUnlockFailedSignal OnCustomizationUnlockFailed { get; }
        int SoftCurrency { get; set; }
        Sprite SoftCurrencyIcon { get; }
        Sprite SoftCurrencyHighResIcon { get; }
        
        void Init();
        bool HasCustomizationItems();
        void SetActiveCustomizationItem(CustomizationID id);
        string GetActiveCustomizationItemID(string category);
        void UnlockCustomizationItem(CustomizationID id);
        bool IsCustomizationItemUnlocked(CustomizationID id);
        CustomizationItemData GetCustomizationItem(CustomizationID id);
        Sprite GetCustomizationIcon(CustomizationID id);
    }
}
