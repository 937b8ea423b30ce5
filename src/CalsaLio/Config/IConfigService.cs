/*
 * Looks up configs derived from AbstractConfig by type, optionally also by id, with a change
 * signal and a reset.
 */
using CalsaLio.Config;

namespace CalsaLio.Config
{
    public interface IConfigService
    {
        OnConfigChangeSignal OnChanged { get; }
        void Init();
        T GetConfig<T>() where T : AbstractConfig;
        T GetConfig<T>(string configID) where T : AbstractConfig;
        void ResetConfigs();
    }
}
