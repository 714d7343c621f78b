// Stand-in for Game Data Editor (GameDataEditor): reads the game data file and builds its records, each once, shared by every lookup.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>A record class: filled from its record's fields.</summary>
    public interface IGDEData
    {
        string Key { get; }

        void LoadFromDict(string key, Dictionary<string, object> dict);
    }

    public static class GDEDataManager
    {
        static Dictionary<string, IGDEData> built = new Dictionary<string, IGDEData>();

        /// <summary>Record key -> fields; each record has "_gdeSchema".</summary>
        public static Dictionary<string, object> DataDictionary { get; private set; }

        /// <summary>Reads the Resources text file (JSON) and forgets the records built from an earlier one.</summary>
        public static bool Init(string dataFilePath)
        {
            TextAsset file = Resources.Load<TextAsset>(dataFilePath);
            if (file == null) return false;
            DataDictionary = (Dictionary<string, object>)Plain(JsonDocument.Parse(file.text).RootElement);
            built.Clear();
            return true;
        }

        static object Plain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                default: return e.GetBoolean();
            }
        }

        /// <summary>The keys of that schema's records, in file order.</summary>
        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = DataDictionary.Where(p => p.Value is Dictionary<string, object> r && r.TryGetValue("_gdeSchema", out object s) && (string)s == schema)
                .Select(p => p.Key).ToList();
            return keys.Count > 0;
        }

        /// <summary>Builds the record's object on the first lookup and hands out that same object after; false and null for an unknown key.</summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T value) where T : IGDEData, new()
        {
            value = default(T);
            IGDEData found;
            if (built.TryGetValue(key, out found)) { value = (T)found; return true; }
            object record;
            if (key == null || !data.TryGetValue(key, out record) || !(record is Dictionary<string, object>)) return false;
            value = new T();
            built[key] = value;
            value.LoadFromDict(key, (Dictionary<string, object>)record);
            return true;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && v is double;
            value = found ? (int)(double)v : 0;
            return found;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && v is double;
            value = found ? (float)(double)v : 0;
            return found;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            object v;
            bool found = dict.TryGetValue(key, out v) && v is bool;
            value = found && (bool)v;
            return found;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            object v;
            value = dict.TryGetValue(key, out v) ? v as string : null;
            return value != null;
        }

        /// <summary>A colour is stored as {"r","g","b","a"}.</summary>
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            object v;
            Dictionary<string, object> c = dict.TryGetValue(key, out v) ? v as Dictionary<string, object> : null;
            float r = 0, g = 0, b = 0, a = 1;
            if (c != null) { c.TryGetFloat("r", out r); c.TryGetFloat("g", out g); c.TryGetFloat("b", out b); if (!c.TryGetFloat("a", out a)) a = 1; }
            value = new Color(r, g, b, a);
            return c != null;
        }

        /// <summary>Records that a field refers to by key, as the shared objects.</summary>
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            object v;
            List<object> keys = dict.TryGetValue(key, out v) ? v as List<object> : null;
            value = new List<T>();
            if (keys == null) return false;
            foreach (object k in keys)
            {
                T item;
                if (DataDictionary.TryGetCustom((string)k, out item)) value.Add(item);
            }
            return true;
        }
    }
}
