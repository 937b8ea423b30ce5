/*
 * Sound-effect and music on/off switches with their current state; each switch method takes a save
 * flag that defaults to true.
 */
namespace CalsaLio.Audio.API
{
    public interface IAudioSettingsModel
    {
        void Init();
        void SwitchSfx(bool mode, bool save = true);
        void SwitchMusic(bool mode, bool save = true);
        bool SfxEnabled { get; }
        bool MusicEnabled { get; }
    }
}
