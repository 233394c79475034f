// Stand-ins for Unity's PlayerPrefs (kept in a JSON file that outlives the process), JsonUtility
// (public fields, handed on to System.Text.Json) and Resources (the game's data files and the host's prefabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string file;

        /// <summary>The file the values are kept in (the host may point it elsewhere, e.g. for a fresh profile).</summary>
        public static string path
        {
            get => file ??= Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin", "playerprefs.json");
            set { file = value; store = null; }
        }
        static Store Data
        {
            get
            {
                if (store != null) return store;
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                return store;
            }
        }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Data));
        }
        public static void DeleteAll() { store = new Store(); if (File.Exists(path)) File.Delete(path); }
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Every set writes the whole store to the file at once, whereas Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; Save(); }
    }

    public static class JsonUtility
    {
        // A null string is written as "", as Unity does.
        class StringConverter : JsonConverter<string>
        {
            public override bool HandleNull => true;
            public override string Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) => r.TokenType == JsonTokenType.Null ? "" : r.GetString();
            public override void Write(Utf8JsonWriter w, string v, JsonSerializerOptions o) => w.WriteStringValue(v ?? "");
        }

        static bool IsEngineObject(Type t) =>
            typeof(Object).IsAssignableFrom(t) || (t.IsArray && IsEngineObject(t.GetElementType())) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsEngineObject(t.GetGenericArguments()[0]));

        // Public instance fields only (no properties), as Unity's serialiser sees a class.
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            Converters = { new StringConverter() },
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        if (ti.Kind != JsonTypeInfoKind.Object) return;
                        // Only public fields pass this filter, so a private field marked
                        // [SerializeField] is left out here, whereas Unity's JsonUtility reads and
                        // writes such fields too.
                        for (int i = ti.Properties.Count - 1; i >= 0; i--)
                            if (!(ti.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute)) || IsEngineObject(f.FieldType))
                                ti.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, options);
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.LoadResource(path);
    }

    /// <summary>The game's ScriptableObject assets, shipped as Resources/PATH.TYPE.json beside the program.</summary>
    internal static class DataFiles
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path) + ".";
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, stem + "*.json").FirstOrDefault(f => Path.GetFileName(f).Count(c => c == '.') == stem.Count(c => c == '.') + 1);
            if (file == null) return null;
            string typeName = Path.GetFileNameWithoutExtension(file).Substring(stem.Length);
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("No type " + typeName + " for " + file);
            return (Object)JsonUtility.FromJson(File.ReadAllText(file), type);
        }
    }
}
