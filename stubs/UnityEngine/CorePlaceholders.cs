// Stand-in for the Unity engine: blank placeholders. Inside objects built from a view or a placeholder (m_blank),
// Transform.Find creates the child asked for, GetComponent of an engine/NGUI type adds it, and a game script's
// unassigned public or [SerializeField] GameObject/Transform/engine-component fields get blank children named after
// the field (an existing child of that name is used). Objects the code makes itself stay strict.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        static readonly Assembly s_stubs = typeof(GameObject).Assembly;

        internal static bool IsEngineType(Type t) { return t.Assembly == s_stubs; }

        internal static Component AddIfBlank(GameObject go, Type t)
        {
            if (go == null || !go.m_blank || go.m_destroyed) return null;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.Assembly != s_stubs) return null;
            if (t == typeof(Transform)) return go.m_transform;
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return go.AddComponent(t);
        }

        internal static Transform BlankChild(Transform parent, string name)
        {
            var pgo = parent.m_gameObject;
            var go = new GameObject(name, pgo.m_asset);
            go.m_blank = true;
            go.layer = pgo.layer;
            go.m_transform.m_parent = parent;
            parent.m_children.Add(go.m_transform);
            return go.m_transform;
        }

        // A component added to a blank object: serialized defaults, then its unassigned reference fields filled.
        internal static void Prepare(Component c)
        {
            if (c is MonoBehaviour && !IsEngineType(c.GetType())) Fill(c);
        }

        internal static void Fill(Component c)
        {
            foreach (var f in Clone.Fields(c.GetType()))
            {
                if (IsEngineType(f.DeclaringType)) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                if (v != null && !(v is Object o && o == null)) continue;
                if (ft == typeof(string)) { f.SetValue(c, ""); continue; }
                if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                if (ft == typeof(GameObject)) { f.SetValue(c, Child(c, f.Name).m_gameObject); continue; }
                if (ft == typeof(Transform)) { f.SetValue(c, Child(c, f.Name)); continue; }
                if (typeof(Component).IsAssignableFrom(ft) && IsEngineType(ft) && !ft.IsAbstract)
                {
                    var go = Child(c, f.Name).m_gameObject;
                    Component comp = null;
                    foreach (var x in go.m_components) if (ft.IsInstanceOfType(x)) { comp = x; break; }
                    f.SetValue(c, comp ?? AddIfBlank(go, ft));
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(ft) && IsEngineType(ft) && !ft.IsAbstract && !typeof(Component).IsAssignableFrom(ft)
                    && ft != typeof(TextAsset) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    var asset = (Object)Activator.CreateInstance(ft, true);
                    asset.name = f.Name;
                    f.SetValue(c, asset);
                }
            }
        }

        static Transform Child(Component c, string name)
        {
            var t = c.m_gameObject.m_transform;
            return t.FindStrict(name) ?? BlankChild(t, name);
        }
    }
}
