/*
 * Plays sound effects by clip or type, and music by clip, returning an AudioSource.
 */
using UnityEngine;

namespace CalsaLio.Audio.API
{
    public interface IAudioPlayerModel
    {
        AudioSource PlaySfx(AudioClip clip);
        AudioSource PlaySfx(SfxType sfxType);
        AudioSource PlayMusic(AudioClip clip);
    }
}
