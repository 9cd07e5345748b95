// Stand-in for the Unity engine: Instantiate's deep copy. The hierarchy and its components are copied with the fields
// Unity would serialize (public or [SerializeField]; every field of engine/NGUI stand-in types); references into the
// copied hierarchy point at the copies, other references stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Clone
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_stubs = typeof(GameObject).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, string name = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var copy = (Object)NewInstance(original.GetType());
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var st = src.m_transform;
            Vector3 wpos = st.position; Quaternion wrot = st.rotation;
            var root = CopyTree(src, null, map);
            root.name = name ?? src.name + "(Clone)";
            var rt = root.m_transform;
            if (parent != null) { rt.m_parent = parent; parent.m_children.Add(rt); }
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot ?? Quaternion.identity; }
            else if (parent == null || worldStays) { rt.position = wpos; rt.rotation = wrot; }
            var pairs = new List<KeyValuePair<object, object>>(map);
            foreach (var kv in pairs)
                if (kv.Key is Component sc && !(kv.Key is Transform)) CopyFields(sc, kv.Value, map);
            foreach (var kv in pairs)
                if (kv.Value is Component c) Engine.ComponentAdded(c, false);
            Engine.OnActiveChanged(root, false);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.m_blank = src.m_blank;
            map[src] = go;
            var t = go.m_transform; var s = src.m_transform;
            map[s] = t;
            t.m_localPosition = s.m_localPosition; t.m_localRotation = s.m_localRotation; t.m_localScale = s.m_localScale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (var c in src.m_components)
            {
                if (c is Transform) continue;
                var nc = (Component)NewInstance(c.GetType());
                nc.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in s.m_children) CopyTree(ch.m_gameObject, t, map);
            return go;
        }

        static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static bool IsCore(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
        }

        internal static bool HasAttr(MemberInfo m, string name)
        {
            foreach (var a in m.GetCustomAttributes(true)) if (a.GetType().Name == name || a.GetType().Name == name + "Attribute") return true;
            return false;
        }

        // The fields a copy carries, most derived type first.
        internal static FieldInfo[] Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; !IsCore(t); t = t.BaseType)
            {
                bool stub = t.Assembly == s_stubs;
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub && !f.IsPublic && !HasAttr(f, "SerializeField")) continue;
                    l.Add(f);
                }
            }
            r = l.ToArray();
            s_fields[type] = r;
            return r;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
                if (TryCopy(f.GetValue(src), f.FieldType, map, 0, out var v)) f.SetValue(dst, v);
        }

        static bool Deep(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                && (t.Assembly == s_stubs || t.IsSerializable) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static bool TryCopy(object value, Type type, Dictionary<object, object> map, int depth, out object result)
        {
            result = value;
            // A null value stays null in the copy, unlike Unity, where instantiation gives a null
            // field of a serializable class, array or List type a fresh empty instance.
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (map.TryGetValue(value, out var done)) { result = done; return true; }
            if (depth > 8) return false;
            if (value is Array arr)
            {
                var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                map[value] = na;
                for (int i = 0; i < arr.Length; i++)
                {
                    var e = arr.GetValue(i);
                    na.SetValue(TryCopy(e, null, map, depth + 1, out var ne) ? ne : e, i);
                }
                result = na;
                return true;
            }
            var vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(vt);
                map[value] = nl;
                foreach (var e in (IList)value) nl.Add(TryCopy(e, null, map, depth + 1, out var ne) ? ne : e);
                result = nl;
                return true;
            }
            if (Deep(vt))
            {
                // The copy takes the value's runtime type, unlike Unity's serializer, which
                // rebuilds a plain serializable field by its declared type, so a subclass held in
                // a base-class field stays a subclass here but becomes the base class in Unity.
                var n = NewInstance(vt);
                map[value] = n;
                // Every instance field of a nested object is copied, private ones included, unlike
                // Unity, which carries only public and [SerializeField] fields of a serializable
                // class.
                for (var t = vt; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Flags))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (TryCopy(f.GetValue(value), f.FieldType, map, depth + 1, out var fv)) f.SetValue(n, fv);
                    }
                result = n;
                return true;
            }
            return false;
        }
    }
}
