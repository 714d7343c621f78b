// Stand-in for the Unity engine (UnityEngine): Resources, read from the Resources folder beside the running program; prefabs are JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// path.png gives a Texture or Sprite; path.json a TextAsset, or a dormant GameObject prefab
    /// (name, optional "active": false, components by type name with their field values, children).
    /// An asset is loaded once and the same object handed out after.
    /// </summary>
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        internal static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            bool image = File.Exists(file + ".png") && (type == typeof(Object) || type == typeof(Texture) || type == typeof(Sprite));
            if (!image && !File.Exists(file + ".json")) return null;
            string key = path + ":" + (image ? type.Name : type == typeof(TextAsset) ? "text" : "prefab");
            Object asset;
            if (loaded.TryGetValue(key, out asset)) return asset;
            // Only the image size is read from the PNG header in this stub, while Unity loads the
            // whole image.
            if (image) asset = LoadImage(file + ".png", type == typeof(Sprite));
            else if (type == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file + ".json") };
            else asset = Host.BuildDormant(() => Prefab.Build(JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement));
            asset.name = Path.GetFileName(path);
            loaded[key] = asset;
            return asset;
        }

        /// <summary>Width and height are read from the PNG header.</summary>
        static Object LoadImage(string file, bool sprite)
        {
            byte[] head = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.ReadExactly(head, 0, 24);
            Texture texture = new Texture
            {
                width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19],
                height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]
            };
            return sprite ? new Sprite { texture = texture } : (Object)texture;
        }

        internal static void Clear() { loaded.Clear(); }
    }

    static class Prefab
    {
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(JsonElement root)
        {
            List<KeyValuePair<object, JsonElement>> values = new List<KeyValuePair<object, JsonElement>>();
            GameObject g = Make(root, null, values);
            foreach (var pair in values)
                foreach (JsonProperty p in pair.Value.EnumerateObject()) Set(pair.Key, p.Name, p.Value, g);
            return g;
        }

        static GameObject Make(JsonElement e, Transform parent, List<KeyValuePair<object, JsonElement>> values)
        {
            JsonElement v;
            GameObject g = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject");
            if (e.TryGetProperty("active", out v)) g.activeSelfFlag = v.GetBoolean();
            if (parent != null) g.transform.SetParent(parent);
            if (e.TryGetProperty("components", out v))
                foreach (JsonProperty c in v.EnumerateObject())
                {
                    Component component = c.Name == "RectTransform" ? g.transform : g.GetComponent(TypeNamed(c.Name));
                    if (component == null)
                    {
                        component = (Component)Activator.CreateInstance(TypeNamed(c.Name), true);
                        g.Attach(component);
                    }
                    values.Add(new KeyValuePair<object, JsonElement>(component, c.Value));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) Make(child, g.transform, values);
            return g;
        }

        static Type TypeNamed(string name)
        {
            Type type;
            if (!types.TryGetValue(name, out type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (type == null) throw new ArgumentException("No component type named " + name);
                types[name] = type;
            }
            return type;
        }

        static void Set(object target, string name, JsonElement value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + name);
        }

        static object Convert(JsonElement value, Type type, GameObject root)
        {
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                var e = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                foreach (JsonElement call in value.EnumerateArray())
                {
                    JsonElement arg;
                    e.calls.Add(new Events.PersistentCall
                    {
                        target = Find(root, call.GetProperty("target").GetString()),
                        method = call.GetProperty("method").GetString(),
                        arg = call.TryGetProperty("arg", out arg) ? Plain(arg) : null
                    });
                }
                return e;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = value.EnumerateArray().Select(v => Convert(v, item, root)).ToArray();
                Array array = Array.CreateInstance(item, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            if (type == typeof(GameObject)) return Find(root, value.GetString());
            if (typeof(Component).IsAssignableFrom(type)) return Find(root, value.GetString()).GetComponent(type);
            if (type == typeof(Sprite) || type == typeof(Texture)) return Resources.Load(value.GetString(), type);
            if (type.IsEnum) return Enum.Parse(type, value.GetString());
            if (type == typeof(string)) return value.GetString();
            if (type == typeof(bool)) return value.GetBoolean();
            if (type.IsPrimitive) return System.Convert.ChangeType(value.GetDouble(), type);
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                Vector3 v = new Vector3(Number(value, "x", 0), Number(value, "y", 0), Number(value, "z", 0));
                return type == typeof(Vector2) ? (object)(Vector2)v : v;
            }
            if (type == typeof(Color)) return new Color(Number(value, "r", 0), Number(value, "g", 0), Number(value, "b", 0), Number(value, "a", 1));
            object obj = Activator.CreateInstance(type, true);
            foreach (JsonProperty p in value.EnumerateObject()) Set(obj, p.Name, p.Value, root);
            return obj;
        }

        static float Number(JsonElement value, string name, float fallback)
        {
            JsonElement v;
            return value.TryGetProperty(name, out v) ? v.GetSingle() : fallback;
        }

        static object Plain(JsonElement value)
        {
            if (value.ValueKind == JsonValueKind.String) return value.GetString();
            if (value.ValueKind == JsonValueKind.Number) return value.TryGetInt32(out int i) ? (object)i : value.GetSingle();
            return value.GetBoolean();
        }

        /// <summary>"" is the root, "Panel/Bar" a path of child names below it.</summary>
        static GameObject Find(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                t = t.children.First(c => c.gameObject.name == part);
            return t.gameObject;
        }
    }
}
