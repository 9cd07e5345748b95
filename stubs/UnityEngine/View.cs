// Stand-in for the Unity engine: views, the plain JSON form of a UI prefab (not a Unity API).
// A view lives at src/Resources/<path>.prefab.json; Resources.Load("<path>") builds it once into a prefab asset
// (not in the scene; its scripts run only in the copies that Instantiate makes). Format (comments allowed):
//   {
//     "name": "LoginPanel",                 // default: the last segment of the path
//     "active": true, "tag": "Untagged", "layer": 5,                    // optional
//     "position": [0, 0, 0], "rotation": [0, 90, 0], "scale": [1, 1, 1], // optional, local; rotation in degrees
//     "components": {                       // type name (game script, engine or NGUI type) -> field values
//       "LoginView": {
//         "mode": "Guest",                  // enum by name (or number); numbers, strings, bools as they are
//         "offset": [0, 1.5, 0],            // Vector2/3/4, Color, Rect, Quaternion (3 = euler) as arrays
//         "okButton": "@Panel/OkButton",    // an object of this view by path ("@" = the root);
//         "nameLabel": "@Panel/Name:UILabel", // a component on it (else the field's own type is taken)
//         "itemPrefab": "res:UI/Item",      // another resource (view, placeholder, data file)
//         "ids": [1, 2, 3]                  // arrays and lists; a [Serializable] class as an object
//       },
//       "UILabel": { "text": "Hello" },
//       "BoxCollider#2": {}                 // "#n" suffix: a second component of the same type
//     },
//     "children": [ { "name": "Panel", "children": [ { "name": "OkButton", "components": { "UIButton": {} } } ] } ]
//   }
// Fields are set by name (field of any visibility, else a property with a setter). Objects of a view are blank
// placeholders: Find creates missing children, GetComponent adds engine/NGUI types, and a game script's unset
// GameObject/Transform/engine-component fields get the child of the field's name (created if missing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class View
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly JsonDocumentOptions s_options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        sealed class Pending { public Component comp; public JsonElement fields; }

        internal static GameObject Build(string json, string defaultName)
        {
            using var doc = JsonDocument.Parse(json, s_options);
            var pending = new List<Pending>();
            var all = new List<GameObject>();
            var root = Node(doc.RootElement, null, defaultName, pending, all);
            foreach (var p in pending)
                foreach (var prop in p.fields.EnumerateObject())
                {
                    try { Set(p.comp, prop.Name, prop.Value, root); }
                    catch (Exception e) { Debug.LogError("View " + defaultName + ": " + p.comp.GetType().Name + "." + prop.Name + ": " + e.Message); }
                }
            foreach (var go in all) go.m_blank = true;
            foreach (var p in pending)
                if (p.comp is MonoBehaviour && !Placeholders.IsEngineType(p.comp.GetType())) Placeholders.Fill(p.comp);
            return root;
        }

        static GameObject Node(JsonElement e, Transform parent, string defaultName, List<Pending> pending, List<GameObject> all)
        {
            string name = e.TryGetProperty("name", out var n) ? n.GetString() : defaultName;
            var go = new GameObject(name, true);
            all.Add(go);
            var t = go.m_transform;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            if (e.TryGetProperty("active", out var a)) go.m_activeSelf = a.GetBoolean();
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("position", out var pos)) t.m_localPosition = (Vector3)Convert(pos, typeof(Vector3), null, null);
            if (e.TryGetProperty("rotation", out var rot)) t.m_localRotation = (Quaternion)Convert(rot, typeof(Quaternion), null, null);
            if (e.TryGetProperty("scale", out var sc)) t.m_localScale = (Vector3)Convert(sc, typeof(Vector3), null, null);
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateObject())
                {
                    string typeName = c.Name;
                    int hash = typeName.IndexOf('#');
                    if (hash >= 0) typeName = typeName.Substring(0, hash);
                    var type = Engine.FindType(typeName);
                    if (type == null) { Debug.LogError("View " + defaultName + ": unknown component type " + typeName); continue; }
                    Component comp = null;
                    if (hash < 0) foreach (var x in go.m_components) if (x.GetType() == type) { comp = x; break; }
                    comp = comp ?? go.AddComponent(type);
                    if (comp != null && c.Value.ValueKind == JsonValueKind.Object) pending.Add(new Pending { comp = comp, fields = c.Value });
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) Node(ch, t, "GameObject", pending, all);
            return go;
        }

        static void Set(object target, string member, JsonElement value, GameObject root)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, Flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root, member)); return; }
            }
            var p = target.GetType().GetProperty(member, Flags);
            if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root, member)); return; }
            throw new MissingMemberException("no field or property " + member);
        }

        static Transform Path(GameObject root, string path)
        {
            var t = root.m_transform;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.FindStrict(part) ?? Placeholders.BlankChild(t, part);
            }
            return t;
        }

        static object Reference(string s, Type type, GameObject root)
        {
            if (s.StartsWith("res:"))
            {
                if (type == typeof(Transform)) return ((GameObject)Resources.Load(s.Substring(4), typeof(GameObject))).transform;
                return Resources.Load(s.Substring(4), type);
            }
            if (!s.StartsWith("@")) throw new FormatException("a reference is \"@path[:Type]\" or \"res:path\", not " + s);
            string path = s.Substring(1), compName = null;
            int colon = path.IndexOf(':');
            if (colon >= 0) { compName = path.Substring(colon + 1); path = path.Substring(0, colon); }
            var t = Path(root, path);
            if (type == typeof(GameObject) && compName == null) return t.m_gameObject;
            if (type == typeof(Transform) && compName == null) return t;
            Type ct = compName != null ? Engine.FindType(compName) : type;
            if (ct == null) throw new FormatException("unknown type " + compName);
            foreach (var c in t.m_gameObject.m_components) if (ct.IsInstanceOfType(c)) return c;
            if (typeof(Component).IsAssignableFrom(ct) && !ct.IsAbstract) return t.m_gameObject.AddComponent(ct);
            throw new FormatException("no " + ct.Name + " on " + path);
        }

        static object Convert(JsonElement v, Type type, GameObject root, string member)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            var under = Nullable.GetUnderlyingType(type);
            if (under != null) type = under;
            if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String) return Reference(v.GetString(), type, root);
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(object)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? (object)v.GetDouble() : v.ValueKind == JsonValueKind.True ? true : v.ValueKind == JsonValueKind.False ? false : v.GetRawText();
            if (type.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText(), type, CultureInfo.InvariantCulture);
            if (type.IsArray && v.ValueKind == JsonValueKind.Array)
            {
                var et = type.GetElementType();
                var arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (var x in v.EnumerateArray()) arr.SetValue(Convert(x, et, root, member), i++);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && v.ValueKind == JsonValueKind.Array)
            {
                var et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, et, root, member));
                return list;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                var nums = new List<float>();
                foreach (var x in v.EnumerateArray()) nums.Add(x.GetSingle());
                if (type == typeof(Quaternion) && nums.Count == 3) return Quaternion.Euler(nums[0], nums[1], nums[2]);
                if (type == typeof(Color) && nums.Count == 3) nums.Add(1f);
                foreach (var ctor in type.GetConstructors())
                {
                    var ps = ctor.GetParameters();
                    if (ps.Length != nums.Count) continue;
                    var args = new object[ps.Length];
                    bool ok = true;
                    for (int i = 0; i < ps.Length && ok; i++)
                    {
                        if (ps[i].ParameterType == typeof(float)) args[i] = nums[i];
                        else if (ps[i].ParameterType.IsPrimitive) args[i] = System.Convert.ChangeType(nums[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
                        else ok = false;
                    }
                    if (ok) return ctor.Invoke(args);
                }
                throw new FormatException("cannot make a " + type.Name + " from " + v.GetRawText());
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object o = Activator.CreateInstance(type, true);
                foreach (var prop in v.EnumerateObject()) Set(o, prop.Name, prop.Value, root);
                return o;
            }
            throw new FormatException("cannot make a " + type.Name + " from " + v.GetRawText());
        }
    }
}
