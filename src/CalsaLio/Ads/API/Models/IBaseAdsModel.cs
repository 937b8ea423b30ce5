/*
 * Shared ad-model contract that passes user consent and resets registered callbacks.
 */
namespace CalsaLio.Ads.API.Models
{
    public interface IBaseAdsModel
    {
        void SetConsent(bool consent);
        void ResetCallbacks();
    }
}
