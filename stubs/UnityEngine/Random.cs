// Stand-in for UnityEngine.Random (the Unity engine is not served by a registry).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed) { _random = new System.Random(seed); }

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (_random.Next(0x1000001) / (float)0x1000000);

        /// <summary>
        /// The maximum is excluded; Range(n, n) gives n.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (Vector3.Dot(v, v) <= 1) return v;
                }
            }
        }
    }
}
