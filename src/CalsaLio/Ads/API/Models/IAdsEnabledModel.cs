/*
 * Switches ads on or off globally and checks them per placement, reporting whether plain and
 * rewarded ads are enabled; Init takes the fullscreen ads model.
 */
using CalsaLio.Ads.API.Data;

namespace CalsaLio.Ads.API.Models
{
    public interface IAdsEnabledModel
    {
        bool AreAdsEnabled { get; }
        bool AreRewardedAdsEnabled { get; }
        void Init(IFullscreenAdsModel fullscreenAdsModel);
        void EnableAds(bool isEnabled);
        bool IsAdEnabled(AdPlacement placement);
    }
}
