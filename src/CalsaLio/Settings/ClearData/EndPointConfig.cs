/*
 * Serializable pair of an endpoint URL and an x-api-key string.
 */
using System;

namespace CalsaLio.Settings.ClearData
{
    [Serializable]
    public struct EndPointConfig
    {
        public string url;
        public string xApiKey;
    }
}
