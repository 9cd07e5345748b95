// Stand-in for the Unity engine: UnityEngine.Object (fake null after Destroy, Instantiate, Destroy, Find*).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Gives Unity-style null: an object counts as null once destroyed or, for a component, while
    /// it has no game object, and ==, != and the bool conversion all use that test. Instantiate
    /// goes to Clone, Destroy is deferred through Engine, DestroyImmediate acts at once, and the
    /// Find methods read Engine.FindObjects.
    /// </summary>
    public class Object
    {
        static int s_nextId;
        internal bool m_destroyed;
        internal int m_id = ++s_nextId;
        string m_name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value; }


        public override string ToString() { return (object)this == null || m_destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }

        // as in Unity, a component made with `new` (on no GameObject) compares equal to null
        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed || (o is Component c && c.m_gameObject == null); }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Instantiate: a deep copy of the hierarchy (see CoreClone.cs)
        public static Object Instantiate(Object original) { return Clone.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Instantiate(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Instantiate(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Instantiate(original, null, false, position, rotation); }

        // ---- Destroy: deferred to the end of the frame (or t seconds of scaled time later)
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored here; every live object goes straight to
        /// Engine.DestroyNow.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.FindObjects(type)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }
}
