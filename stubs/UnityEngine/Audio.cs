// Stand-ins for UnityEngine.AudioClip and AudioSource (the Unity engine is not served by a
// registry): no sound output; a source keeps its clip, volume, pitch and play position.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays in real time at its pitch, as audio ignores the time scale.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startedAt;
        private float _position;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;

        public float time
        {
            get
            {
                float length = clip == null ? 0 : clip.length;
                return Mathf.Min(length, _playing ? _position + (Time.unscaledTime - _startedAt) * pitch : _position);
            }
        }

        public bool isPlaying => _playing && clip != null && time < clip.length;

        /// <summary>
        /// Plays the clip from its start.
        /// </summary>
        public void Play()
        {
            _position = 0;
            _playing = true;
            _startedAt = Time.unscaledTime;
        }

        public void Pause()
        {
            _position = time;
            _playing = false;
        }
    }
}
