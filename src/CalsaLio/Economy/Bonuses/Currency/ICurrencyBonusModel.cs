/*
 * Currency bonus contract with an amount, signals for collection and status changes, and calls to
 * init, refresh status and collect.
 */
namespace CalsaLio.Economy.Bonuses.Currency
{
    public interface ICurrencyBonusModel
    {
        CollectCurrencyBonusSignal OnCollect { get; }
        OnCurrencyBonusStatusSignal OnStatusChanged { get; }
        int Amount { get; }
        void Init();
        void RefreshStatus();
        void Collect();
    }
}
