/*
 * Minimal ad provider contract: an identifier plus a consent setter.
 */
using UnityEngine;
using CalsaLio.Ads.API.Data;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IAdsProviderService
    {
        string ProviderID { get; }
        void SetConsent(bool consent);
    }
}
