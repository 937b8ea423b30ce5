/*
 * An ad can end in one of three outcomes: finished, skipped or failed.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdResult
    {
        Finished,
        Skipped,
        Failed
    }
}
