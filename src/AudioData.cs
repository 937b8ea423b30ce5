/*
 * Holds serializable audio settings for the inspector: AudioData keeps the shared volume, pitch
 * and fade values, and MusicData adds a clip list. SoundData adds a SoundType key, a PoolType and
 * a clip list, and it hands out those clips one at a time, in order or at random. It tracks the
 * last index it returned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class AudioData
{
    [Header("SFX Properties")]
    [SerializeField]
    private float volume = 0.5f;

    [SerializeField]
    private float defaultPitch = 1f;

    [SerializeField]
    private float pitchRandomizationValue = 0.2f;

    [SerializeField]
    private float fadeTime = 0.5f;

    public float Volume => volume;
    /// <summary>
    /// The float form of Random.Range includes both ends, so the defaults 1 and 0.2 give a pitch in
    /// [0.8, 1.2].
    /// </summary>
    public float RandomizedPitch => defaultPitch + Random.Range(-pitchRandomizationValue, pitchRandomizationValue);
    public float DefaultPitch => defaultPitch;
    public float FadeTime => fadeTime;
}

[System.Serializable]
public class MusicData : AudioData
{
    [Header("Music Clip")]
    [SerializeField]
    private List<AudioClip> clips;

    public List<AudioClip> Clips => clips;
}

[System.Serializable]
public class SoundData : AudioData
{
    [Header("SFX Clips")]
    [SerializeField]
    private SoundType type;

    [SerializeField]
    private PoolType poolType;

    [SerializeField]
    private List<AudioClip> clips;

    public SoundType Type => type;
    public PoolType PoolType => poolType;

    public void SetClips(IEnumerable<AudioClip> clips)
    {
        this.clips = clips.ToList();
    }

    /// <summary>
    /// Starts at -1 so the first ordered pick is index 0. SetClips does not reset it, so picks
    /// continue from the old index modulo the new count.
    /// </summary>
    private int currentClipIndex = -1;

    public AudioClip GetNextClip()
    {
        switch (PoolType)
        {
            case PoolType.Ordered:
                return GetNextOrderedClip();

            case PoolType.Random:
            // Any PoolType other than Ordered falls through to random selection.
            default:

                return GetNextRandomClip();
        }
    }

    private AudioClip GetNextRandomClip()
    {
        // An empty clip list yields null.
        if (clips.Count <= 0)
        {
            return null;
        }

        // Adds a step between 1 and Count-1, then wraps. With more than one clip the same index
        // never comes twice in a row; e.g. 3 clips at index 0 give 1 or 2 next.
        currentClipIndex += Random.Range(1, clips.Count);
        currentClipIndex %= clips.Count;
        return clips[currentClipIndex];
    }

    private AudioClip GetNextOrderedClip()
    {
        if (clips.Count <= 0)
        {
            return null;
        }

        currentClipIndex++;
        currentClipIndex %= clips.Count;
        return clips[currentClipIndex];
    }
}
