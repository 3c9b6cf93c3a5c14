// Stand-in for the engine's Resources: ScriptableObjects filled from <Folder>/<path>.json when one ships, blank placeholders for other assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static string folder;
        static bool folderSearched;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Default: the Caves/Resources folder found walking up from the program's and the current directory.
        public static string Folder
        {
            get
            {
                if (folder == null && !folderSearched)
                {
                    folderSearched = true;
                    folder = FindFolder(AppContext.BaseDirectory) ?? FindFolder(Directory.GetCurrentDirectory());
                }
                return folder;
            }
            set { folder = value; }
        }

        static string FindFolder(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "Caves", "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // The same path and type give the same object until EngineLoop.Reset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset) return asset;
            // Unity's Load gives null when no asset lies at the path, but this stub always makes
            // one. A ScriptableObject type comes blank or filled from its JSON file, and an art
            // type comes as a placeholder. Anything else becomes a new GameObject, with the
            // component added when the type is a concrete Component.
            asset = Create(path, systemTypeInstance);
            loaded[key] = asset;
            return asset;
        }

        static Object Create(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject so = ScriptableObject.CreateUnawakened(type);
                so.name = name;
                string file = Folder != null ? Path.Combine(Folder, path + ".json") : null;
                if (file != null && File.Exists(file)) FillFromJson(so, File.ReadAllText(file));
                EngineLoop.WakeAsset(so);
                return so;
            }
            // Art here holds none of a file's content and carries only the last segment of the
            // path as its name, where Unity returns the imported asset.
            Object art = Placeholder(type, name);
            if (art != null) return art;
            bool wasCreatingAsset = EngineLoop.CreatingAsset;
            EngineLoop.CreatingAsset = true;
            try
            {
                GameObject prefab = new GameObject(name);
                if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return prefab.AddComponent(type);
                return prefab;
            }
            finally { EngineLoop.CreatingAsset = wasCreatingAsset; }
        }

        internal static bool IsArt(Type type)
        {
            return type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip)
                || type == typeof(Font) || type == typeof(Material);
        }

        // Blank art asset of a placeholder type (Sprite, Texture, AudioClip, Font, Material), else null.
        internal static Object Placeholder(Type type, string name)
        {
            if (!IsArt(type)) return null;
            Object art = null;
            if (type == typeof(Sprite)) art = new Sprite();
            else if (type == typeof(Texture2D) || type == typeof(Texture)) art = new Texture2D(2, 2);
            else if (type == typeof(AudioClip)) art = new AudioClip();
            else if (type == typeof(Font)) art = new Font();
            else if (type == typeof(Material)) art = new Material();
            if (art != null) art.name = name;
            return art;
        }

        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter(), new PlaceholderConverter() },
        };

        // Each serialized field with a property of its name in the JSON object takes the property's value.
        static void FillFromJson(ScriptableObject so, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in EngineLoop.SerializedFields(so.GetType(), typeof(ScriptableObject)))
                {
                    JsonElement value;
                    if (!TryGetProperty(doc.RootElement, f.Name, out value)) continue;
                    f.SetValue(so, value.Deserialize(f.FieldType, jsonOptions));
                }
            }
        }

        static bool TryGetProperty(JsonElement obj, string name, out JsonElement value)
        {
            if (obj.TryGetProperty(name, out value)) return true;
            foreach (JsonProperty p in obj.EnumerateObject())
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) { value = p.Value; return true; }
            return false;
        }

        // An art reference in JSON is its name: a placeholder asset of that name.
        sealed class PlaceholderConverter : JsonConverterFactory
        {
            public override bool CanConvert(Type typeToConvert) { return IsArt(typeToConvert); }

            public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
            {
                return (JsonConverter)Activator.CreateInstance(typeof(Named<>).MakeGenericType(typeToConvert));
            }

            sealed class Named<T> : JsonConverter<T> where T : Object
            {
                public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                {
                    return reader.TokenType == JsonTokenType.Null ? null : (T)Placeholder(typeToConvert, reader.GetString());
                }

                public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) { writer.WriteStringValue(value.name); }
            }
        }

        internal static void Reset() { loaded.Clear(); }
    }
}
