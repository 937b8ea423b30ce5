/*
 * Plays background music and one-shot sound effects through HApi.Gameplay, applying volume and
 * pitch from serialized MusicData and SoundData entries. Awake starts a random gameplay clip and
 * fades it in, and the AudioSource returned by HApi is kept in musicSource for every later fade or
 * end-of-track wait. Sound effects are looked up by SoundType, and each play asks the matching
 * entry for its next clip and a random pitch.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CalsaLio.API;
using CalsaLio.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

public class AudioController : HSingleton<AudioController>
{
    // ------------------------------------------------------------
    // INSPECTOR PROPERTIES
    // ------------------------------------------------------------

    [Header("Gameplay Music Settings")]
    [SerializeField]
    private MusicData gameplayMusicData;

    [Header("Menu Music Settings")]
    [SerializeField]
    private MusicData menuMusicData;

    [Header("Events Audio Clips")]
    [SerializeField]
    private List<SoundData> sounds;

    // ------------------------------------------------------------
    // CLASS PROPERTIES
    // ------------------------------------------------------------

    private AudioSource musicSource;
    /// <summary>
    /// Clip most recently chosen for musicSource; it is set both by PlayMusic and by the first
    /// FadeInMusic call.
    /// </summary>
    private AudioClip currentMusicClip;
    /// <summary>
    /// Lets only one end-of-track wait run at a time; it is true from the coroutine's start until
    /// the next track has begun.
    /// </summary>
    private bool isWaitingForNextClip;

    // ------------------------------------------------------------
    // UNITY CALLBACKS
    // ------------------------------------------------------------

    private void Awake()
    {
        // musicSource is still null here, so FadeInMusic picks a clip and creates the source
        // before fading it in.
        FadeInMusic();
    }

    // ------------------------------------------------------------
    // PUBLIC API
    // ------------------------------------------------------------

    public void SetClipsForType(SoundType type, AudioClip[] clips)
    {
        // List.Find returns the first match, so if two entries share a SoundType only the first
        // one gets the new clips.
        var sfx = sounds.Find(x => x.Type == type);
        sfx.SetClips(clips);
    }

    // ------------------------------------------------------------
    // MUSIC CONTROLLERS
    // ------------------------------------------------------------

    private void PlayNextMusicTrack()
    {
        if (isWaitingForNextClip)
        {
            return;
        }

        StartCoroutine(WaitForEndOfTrackAndPlayNext());
    }

    private IEnumerator WaitForEndOfTrackAndPlayNext()
    {
        isWaitingForNextClip = true;
        // Waits for the unplayed rest of the clip, e.g. a 120 s clip at 45 s waits 75 s;
        // WaitForSeconds follows Time.timeScale, so slowing the game lengthens the wait.
        yield return new WaitForSeconds(musicSource.clip.length - musicSource.time);
        PlayMusic(gameplayMusicData);
        // PlayMusic has replaced musicSource, so the next wait measures the new clip.
        isWaitingForNextClip = false;
    }

    private void PlayMusic(MusicData musicData)
    {
        // This replaces musicSource with whatever source the call returns, playing a clip
        // picked at random from musicData.
        currentMusicClip   = musicData.Clips[Random.Range(0, musicData.Clips.Count)];
        musicSource        = HApi.Gameplay.PlayMusic(currentMusicClip);
        musicSource.volume = musicData.Volume;
        musicSource.pitch  = musicData.DefaultPitch;
    }

    private void FadeOutMusic()
    {
        FadeOut(gameplayMusicData, musicSource);
    }

    private void FadeOut(MusicData musicData, AudioSource source)
    {
        // The source is paused, not stopped, once the volume reaches zero; SetUpdate(true) lets
        // the tween run even while Time.timeScale is 0.
        source.DOFade(0f, musicData.FadeTime)
              .OnComplete(source.Pause)
              .SetUpdate(true);
    }

    private void FadeInMusic()
    {
        if (musicSource == null)
        {
            // The int overload of Random.Range excludes its maximum, so with 3 clips the index is
            // 0, 1 or 2.
            currentMusicClip = gameplayMusicData.Clips[Random.Range(0, gameplayMusicData.Clips.Count)];
            musicSource = HApi.Gameplay.PlayMusic(currentMusicClip);
        }

        FadeIn(gameplayMusicData, musicSource);
    }

    private void FadeIn(MusicData musicData, AudioSource source)
    {
        // Play is called as the tween starts, and the volume then moves from its current value to
        // musicData.Volume over FadeTime, ignoring Time.timeScale.
        source.DOFade(musicData.Volume, musicData.FadeTime)
              .OnStart(source.Play)
              .SetUpdate(true);
    }

    // ------------------------------------------------------------
    // SFX CONTROLLERS
    // ------------------------------------------------------------

    public void PlaySoundWithDelay(SoundType type, float delay)
    {
        // The final true makes the delay ignore Time.timeScale, so a delay of 0.5 plays after 0.5
        // real seconds even while the game is paused.
        DOVirtual.DelayedCall(delay, () => { PlaySound(type); }, true);
    }

    public void PlaySound(SoundType type)
    {
        var soundData = sounds.Find(x => x.Type == type);

        // A type with no entry in the inspector list plays nothing.
        if (soundData == null)
        {
            return;
        }

        var source = HApi.Gameplay.PlaySfx(soundData.GetNextClip());
        // A new pitch is drawn on every play, e.g. a default of 1 with randomization 0.2 gives a
        // value from 0.8 to 1.2.
        source.volume = soundData.Volume;
        source.pitch  = soundData.RandomizedPitch;
    }
}
