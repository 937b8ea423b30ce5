namespace CalsaLio.Economy.Bonuses.Currency
{
    /// <summary>
    /// Collect and status signals of a currency bonus.
    /// </summary>
    public class CollectCurrencyBonusSignal
    {
    }

    public class OnCurrencyBonusStatusSignal
    {
    }
}
