namespace CalsaLio.Utils.PlayerPrefs
{
    /// <summary>
    /// Typed access to the engine's PlayerPrefs; a bool is kept as 0 or 1. A missing key reads
    /// false, 0 or null.
    /// </summary>
    public static class HPlayerPrefs
    {
        public static bool GetBool(string key)
        {
            return GetInt(key) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        public static int GetInt(string key)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        public static string GetString(string key)
        {
            return UnityEngine.PlayerPrefs.GetString(key, null);
        }

        public static void SetString(string key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(key, value);
        }
    }
}
