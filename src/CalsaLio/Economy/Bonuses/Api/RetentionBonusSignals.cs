namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    /// <summary>
    /// Timer and change signals of a retention bonus.
    /// </summary>
    public class RetentionBonusTimerUpdateSignal
    {
    }

    public class RetentionBonusChangedSignal
    {
    }
}
