// Stand-in for UnityEngine.PlayerPrefs: the player's settings, kept in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public partial class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JsonElement>();
                try
                {
                    if (File.Exists(FilePath))
                        values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
                return values;
            }
        }

        static void Set(string key, object v)
        {
            // Each Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            lock (gate) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (gate)
            {
                if (!Values.TryGetValue(key, out var e)) return defaultValue;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out var i)) return i;
                if (e.ValueKind == JsonValueKind.Number) return (int)e.GetDouble();
                return defaultValue;
            }
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            lock (gate)
            {
                if (!Values.TryGetValue(key, out var e) || e.ValueKind != JsonValueKind.String) return defaultValue;
                return e.GetString();
            }
        }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void DeleteAll() { lock (gate) { Values.Clear(); Save(); } }
        public static void Save()
        {
            lock (gate)
            {
                try { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs not saved: " + e.Message); }
            }
        }
    }
}
