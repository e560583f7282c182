// Stand-in for UnityEngine's PlayerPrefs (Unity is not here): values kept in memory, read lazily from and
// saved to prefs.json in Engine.PrefsFolder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Forget drops the values held in memory without saving them, so the next read loads
    /// prefs.json again; Unity's PlayerPrefs has no such call.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static Store s_Store;

        static string FilePath => Path.Combine(Engine.PrefsFolder, "prefs.json");
        static Store Values => s_Store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        internal static void Forget() => s_Store = null;

        public static void SetInt(string key, int value) { DeleteKey(key); Values.Ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); Values.Floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Values.Strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => Values.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.Floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.Ints.ContainsKey(key) || Values.Floats.ContainsKey(key) || Values.Strings.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Ints.Remove(key); Values.Floats.Remove(key); Values.Strings.Remove(key); }

        public static void Save()
        {
            if (s_Store == null) return;
            Directory.CreateDirectory(Engine.PrefsFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
