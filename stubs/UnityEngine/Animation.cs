// Stand-ins for UnityEngine.Animation, AnimationClip, AnimationState and WrapMode (the Unity
// engine is not served by a registry): the state a script drives by hand.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        public float normalizedTime { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>
    /// Plays its clip; one that does not loop stops once it reaches its end.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        private bool _playing;

        [SerializeField] private AnimationClip _clip;

        public AnimationClip clip { get => _clip; set => _clip = value; }

        public AnimationState this[string name]
        {
            get
            {
                if (!_states.TryGetValue(name, out var state) && _clip != null && _clip.name == name)
                    _states[name] = state = new AnimationState { wrapMode = _clip.wrapMode };
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!_playing || _clip == null) return false;
                var state = this[_clip.name];
                return state.wrapMode == WrapMode.Loop || state.normalizedTime < 1;
            }
        }

        public bool Play()
        {
            if (_clip == null) return false;
            this[_clip.name].normalizedTime = 0;
            _playing = true;
            return true;
        }

        public void Stop() { _playing = false; }
    }
}
