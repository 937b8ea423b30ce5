namespace CalsaLio.Economy.Currency
{
    /// <summary>
    /// Raised when the soft currency changes.
    /// </summary>
    public class OnSoftCurrencySignal
    {
    }
}
