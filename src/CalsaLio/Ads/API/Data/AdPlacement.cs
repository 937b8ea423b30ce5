/*
 * Names the ad placements; explicit numbers jump from Restart 5 to SpeedUpWordTimer 8.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdPlacement
    {
        Default = 0,
        Continue = 1,
        Currency = 2,
        Custom = 3,
        Death = 4,
        Restart = 5,
        SpeedUpWordTimer = 8
    }
}
