/*
 * Provider-level fullscreen ads contract that checks readiness and attempts a show per placement,
 * raising Unity events with result data on completion and with show data on click.
 */
using UnityEngine.Events;
using CalsaLio.Ads.API.Data;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IFullscreenAdsProviderService : IAdsProviderService
    {
        event UnityAction<AdResultData> OnAdComplete;
        event UnityAction<AdShowData> OnAdClick;
        bool IsAdReady(AdPlacement placement);
        bool TryShowAd(AdPlacement placement);
    }
}
