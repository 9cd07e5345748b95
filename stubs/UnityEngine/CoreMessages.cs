// Stand-in for the Unity engine: finding and calling script messages (Awake, Update, SendMessage...) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_named = new Dictionary<(Type, string), MethodInfo[]>();

        static bool IsCoreBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(Object) || t == typeof(ScriptableObject);
        }

        // Every method of that name (most derived first), any visibility, 0 or 1 parameter.
        static MethodInfo[] Named(Type type, string name)
        {
            if (s_named.TryGetValue((type, name), out var r)) return r;
            var l = new List<MethodInfo>();
            for (var t = type; !IsCoreBase(t); t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() && x.GetParameters().Length == m.GetParameters().Length))
                        l.Add(m);
            r = l.ToArray();
            s_named[(type, name)] = r;
            return r;
        }

        // The method of that name taking paramCount parameters (first found from the most derived type).
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            if (s_cache.TryGetValue((type, name, paramCount), out var m)) return m;
            m = null;
            foreach (var x in Named(type, name)) if (x.GetParameters().Length == paramCount) { m = x; break; }
            s_cache[(type, name, paramCount)] = m;
            return m;
        }

        internal static bool Has(Type type, string name) { return Named(type, name).Length > 0; }

        // Best method for a call with this argument: a 1-parameter method the value fits, else a 0-parameter one.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo zero = null, one = null;
            foreach (var m in Named(type, name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; }
                else if (one == null && Fits(ps[0].ParameterType, value)) one = m;
            }
            if (value != null) return one ?? zero;
            return zero ?? one;
        }

        static bool Fits(Type p, object value)
        {
            if (value == null) return true;
            if (p.IsInstanceOfType(value)) return true;
            return p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive;
        }

        static object[] Args(MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type p = ps[0].ParameterType;
            if (value == null) return new[] { p.IsValueType ? Activator.CreateInstance(p) : null };
            if (!p.IsInstanceOfType(value)) value = Convert.ChangeType(value, p);
            return new[] { value };
        }

        // Calls the method; an exception is logged as Unity does, and an IEnumerator result runs as a coroutine.
        internal static object Invoke(Object target, MethodInfo m, object value)
        {
            object result;
            try { result = m.Invoke(target, Args(m, value)); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is FormatException) { Debug.LogException(e); return null; }
            if (result is IEnumerator it && target is MonoBehaviour mb) Scheduler.Start(mb, it, null);
            return result;
        }

        // A lifecycle message with no parameter (Awake, Start, Update...).
        internal static bool Call(Object target, string name)
        {
            var m = Find(target.GetType(), name, 0);
            if (m == null) return false;
            Invoke(target, m, null);
            return true;
        }

        // A message with one parameter (OnTriggerEnter(Collider), OnApplicationPause(bool)...).
        internal static bool Call(Object target, string name, object arg)
        {
            var m = FindMethod(target.GetType(), name, arg);
            if (m == null) return false;
            Invoke(target, m, arg);
            return true;
        }

        // SendMessage: every script on the object with that method (disabled scripts too); false if none.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
                var m = FindMethod(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                Invoke(mb, m, value);
            }
            return any;
        }
    }
}
