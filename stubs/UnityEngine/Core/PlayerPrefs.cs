// Stand-in for Unity's UnityEngine.PlayerPrefs, written for this project: a key store written to
// prefs.json under Application.persistentDataPath on every set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");

        // Read again from the (new) persistentDataPath at the next use.
        internal static void Reload()
        {
            values = null;
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                var file = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FilePath));
                foreach (var kv in file["int"]) values[kv.Key] = kv.Value.GetInt32();
                foreach (var kv in file["float"]) values[kv.Key] = kv.Value.GetSingle();
                foreach (var kv in file["string"]) values[kv.Key] = kv.Value.GetString();
                return values;
            }
        }

        /// <summary>
        /// Unlike Unity, which keeps changes in memory until PlayerPrefs.Save or quitting, every
        /// set here rewrites the whole file at once, so values persist without a Save call.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            var file = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = new Dictionary<string, object>(),
                ["float"] = new Dictionary<string, object>(),
                ["string"] = new Dictionary<string, object>()
            };
            foreach (var kv in values) file[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }
}
