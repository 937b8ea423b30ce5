// Stand-in for UnityEngine.PlayerPrefs (the Unity engine is not served by a registry): kept in
// memory, and written to a file at each change once the host names one.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store = new Store();
        private static string _path;

        /// <summary>
        /// For the host: reads the file if it exists and saves every change to it.
        /// </summary>
        public static void UseFile(string path)
        {
            _path = path;
            _store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        public static int GetInt(string key, int defaultValue = 0) => _store.Ints.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            _store.Ints[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "") =>
            _store.Strings.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            _store.Strings[key] = value;
            Save();
        }

        public static void Save()
        {
            if (_path != null) File.WriteAllText(_path, JsonSerializer.Serialize(_store));
        }

        internal static void Reset()
        {
            _store = new Store();
            _path = null;
        }
    }
}
