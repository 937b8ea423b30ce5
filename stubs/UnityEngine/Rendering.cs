// Stand-ins for UnityEngine.Sprite, SpriteRenderer and ParticleSystem (the Unity engine is not
// served by a registry): no drawing, only the state the scripts read and write.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>
        /// For the host: a blank placeholder of that size in world units.
        /// </summary>
        public static Sprite Create(string name, Vector2 size) =>
            new Sprite { name = name, bounds = new Bounds { size = size } };
    }

    public sealed class SpriteRenderer : Component
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color = Color.white;

        public Sprite sprite { get => _sprite; set => _sprite = value; }
        public Color color { get => _color; set => _color = value; }
    }

    /// <summary>
    /// Alive for its duration of scaled time after it plays; it plays on awake.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private float _duration = 1;
        [SerializeField] private bool _playOnAwake = true;
        private bool _playing;
        private float _startTime;

        public float duration { get => _duration; set => _duration = value; }
        public bool playOnAwake { get => _playOnAwake; set => _playOnAwake = value; }
        public bool isPlaying => IsAlive();

        private void Awake()
        {
            if (_playOnAwake) Play();
        }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop() { _playing = false; }

        public bool IsAlive() => _playing && Time.time - _startTime < _duration;
    }
}
