namespace CalsaLio.Statistics.Implementation
{
    /// <summary>
    /// Advert statistics by deaths and levels, and by time.
    /// </summary>
    public class AdsDeathsAndLevelsStatistics
    {
    }

    public class AdsTimeStatistics
    {
    }
}
