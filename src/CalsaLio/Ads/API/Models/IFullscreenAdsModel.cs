/*
 * Fullscreen ad model on top of the base contract; it checks readiness per placement, tries to
 * show an ad, names its provider and signals completion.
 */
using CalsaLio.Ads.API.Signals;

namespace CalsaLio.Ads.API.Models
{
	public interface IFullscreenAdsModel : IBaseAdsModel
    {
        OnAdCompleteSignal OnAdComplete { get; }
        bool IsAdReady(Data.AdPlacement placement);
        bool TryShowAd(Data.AdPlacement placement);
        string GetProviderId();
    }
}
