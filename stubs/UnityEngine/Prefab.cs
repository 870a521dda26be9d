// Stand-in for the Unity engine: prefabs are plain JSON, {"name", "tag", "active", "components", "children"}.
// A component is a type name, or an object with "type" and the values of its fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Read(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Build(doc.RootElement, null);
        }

        static GameObject Build(JsonElement e, Transform parent)
        {
            var go = new GameObject(e.GetProperty("name").GetString());
            JsonElement v;
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    bool plain = c.ValueKind == JsonValueKind.String;
                    Component comp = go.AddComponent(FindType(plain ? c.GetString() : c.GetProperty("type").GetString()));
                    if (!plain)
                        foreach (JsonProperty p in c.EnumerateObject().Where(p => p.Name != "type")) Set(comp, p);
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform);
            if (e.TryGetProperty("active", out v)) go.activeSelfValue = v.GetBoolean();
            return go;
        }

        static void Set(Component comp, JsonProperty p)
        {
            FieldInfo f = comp.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
            if (f == null) throw new ArgumentException(comp.GetType().Name + " has no field " + p.Name);
            object value = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                : p.Value.ValueKind == JsonValueKind.Number ? Convert.ChangeType(p.Value.GetDouble(), f.FieldType)
                : (object)p.Value.GetBoolean();
            f.SetValue(comp, value);
        }

        static Type FindType(string name)
        {
            Type t;
            if (types.TryGetValue(name, out t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            if (t == null) throw new ArgumentException("No component type " + name);
            return types[name] = t;
        }
    }
}
