namespace CalsaLio.Economy.Customization
{
    /// <summary>
    /// Signals and data of customization items.
    /// </summary>
    public class OnCustomizationUnlockedSignal
    {
    }

    public class OnCustomizationActivatedSignal
    {
    }

    public class OnCustomizationUnlockFailedSignal
    {
    }

    public class CustomizationItemData
    {
    }
}
