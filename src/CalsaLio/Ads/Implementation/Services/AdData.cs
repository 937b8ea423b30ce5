namespace CalsaLio.Ads.API.Data
{
    /// <summary>
    /// How a shown advert ended.
    /// </summary>
    public class AdResultData
    {
    }

    /// <summary>
    /// The advert that was shown or clicked.
    /// </summary>
    public class AdShowData
    {
    }
}
