// Stand-in for the Unity engine: PlayerPrefs, really stored in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Holds all prefs in one Store, loaded from PlayerPrefs.json on first use; a missing or
    /// unreadable file gives an empty store. Unlike Unity, which writes to disk on Save or on quit,
    /// each SetInt and SetFloat writes the whole file at once.
    /// </summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store s_store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (s_store != null) return s_store;
                try { s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (JsonException) { s_store = null; }
                return s_store ??= new Store();
            }
        }

        public static void SetInt(string key, int value) { var d = Data; d.floats.Remove(key); d.strings.Remove(key); d.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { var d = Data; d.ints.Remove(key); d.strings.Remove(key); d.floats[key] = value; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { var d = Data; return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        internal static void Reset() { s_store = null; }
    }
}
