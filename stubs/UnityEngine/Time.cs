// Stand-in for UnityEngine.Time (the Unity engine is not served by a registry): a frame is 1/60 s
// of real time; scaled time follows timeScale, and fixed steps follow scaled time.
namespace UnityEngine
{
    public static class Time
    {
        private const float FrameTime = 1f / 60f;
        private static double _time;
        private static double _fixedTime;
        private static double _unscaledTime;
        private static float _deltaTime;
        private static bool _inFixedStep;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Inside FixedUpdate this is the fixed step.
        /// </summary>
        public static float deltaTime => _inFixedStep ? fixedDeltaTime : _deltaTime;
        public static float time => (float)(_inFixedStep ? _fixedTime : _time);
        public static float unscaledTime => (float)_unscaledTime;

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = FrameTime;
            _unscaledTime += FrameTime;
            _deltaTime = FrameTime * timeScale;
            _time += _deltaTime;
        }

        internal static bool NextFixedStep()
        {
            if (_fixedTime + fixedDeltaTime > _time + 1e-7) return false;
            _fixedTime += fixedDeltaTime;
            _inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() { _inFixedStep = false; }

        internal static void Reset()
        {
            _time = _fixedTime = _unscaledTime = 0;
            _deltaTime = unscaledDeltaTime = 0;
            _inFixedStep = false;
            frameCount = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }
}
