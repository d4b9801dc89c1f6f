// Stands in for the Unity engine's PlayerPrefs: a key-value store kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store;
        static string loadedFrom;

        /// <summary>The file where the prefs are kept; re-read when it changes.</summary>
        public static string FilePath = Path.Combine(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save", "PlayerPrefs.json");

        static Store S
        {
            get
            {
                if (store != null && loadedFrom == FilePath) return store;
                loadedFrom = FilePath;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); store = null; }
                return store ??= new Store();
            }
        }

        public static void Save()
        {
            var s = S;
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(s));
            File.Move(tmp, FilePath, true);
        }

        /// <summary>
        /// Every Set writes the whole file at once. Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set<T>(Dictionary<string, T> d, string key, T v)
        {
            var s = S;
            s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
            d[key] = v;
            Save();
        }
        public static void SetInt(string key, int value) => Set(S.ints, key, value);
        public static void SetFloat(string key, float value) => Set(S.floats, key, value);
        public static void SetString(string key, string value) => Set(S.strings, key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) { var s = S; if (s.ints.Remove(key) | s.floats.Remove(key) | s.strings.Remove(key)) Save(); }
        public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; Save(); }
    }
}
