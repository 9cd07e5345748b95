// Stand-in for the Unity engine: GameObject (components, activation, tags, messages, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_asset;       // a prefab asset / template: not in the scene, scripts don't run
        internal bool m_blank;       // built from a view or a placeholder: blank children/components on demand
        internal bool m_dontDestroy; // kept over scene loads
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            if (components != null) foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any int is kept here. Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag and null becomes Untagged. Unity throws for a tag that
        /// is not defined in the tag manager.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
        /// <summary>
        /// A tag that is not defined simply gives false here, without the error Unity logs.
        /// </summary>
        public bool CompareTag(string tag) { return m_tag == tag; }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_asset || m_destroyed) return false;
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Engine.OnActiveChanged(this, was);
        }

        // ---- components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
            // When nothing matches, the result comes from Placeholders.AddIfBlank, not the plain
            // null Unity returns. GetComponentInChildren and GetComponentInParent end the same
            // way.
            return Placeholders.AddIfBlank(this, type);
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            var t = Engine.FindType(type);
            return t == null ? null : Placeholders.AddIfBlank(this, t);
        }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_components) if (c is T t) results.Add(t);
        }
        public Component[] GetComponents(Type type) { return m_components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = FindInChildren(this, type, includeInactive);
            return found ?? Placeholders.AddIfBlank(this, type);
        }
        static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_asset) return null;
            foreach (var c in go.m_components) if (type.IsInstanceOfType(c)) return c;
            foreach (var ch in go.m_transform.m_children)
            {
                var r = FindInChildren(ch.m_gameObject, type, includeInactive);
                if (r != null) return r;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            var all = new List<Component>();
            CollectInChildren(this, typeof(T), includeInactive, all);
            foreach (var c in all) results.Add((T)(object)c);
        }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var all = new List<Component>();
            CollectInChildren(this, type, includeInactive, all);
            return all.ToArray();
        }
        static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_asset) return;
            foreach (var c in go.m_components) if (type.IsInstanceOfType(c)) into.Add(c);
            foreach (var ch in go.m_transform.m_children.ToArray()) CollectInChildren(ch.m_gameObject, type, includeInactive, into);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                var go = t.m_gameObject;
                if (!go.activeInHierarchy && !go.m_asset) continue;
                foreach (var c in go.m_components) if (type.IsInstanceOfType(c)) return c;
            }
            return Placeholders.AddIfBlank(this, type);
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var l = new List<T>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                var go = t.m_gameObject;
                if (!includeInactive && !go.activeInHierarchy && !go.m_asset) continue;
                foreach (var c in go.m_components) if (c is T x) l.Add(x);
            }
            return l.ToArray();
        }

        // ---- messages
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            Broadcast(this, methodName, parameter, ref any);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static void Broadcast(GameObject go, string methodName, object parameter, ref bool any)
        {
            if (!go.activeInHierarchy) return;
            if (Messages.Send(go, methodName, parameter)) any = true;
            foreach (var ch in go.m_transform.m_children.ToArray()) Broadcast(ch.m_gameObject, methodName, parameter, ref any);
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_transform; t != null; t = t.m_parent)
                if (Messages.Send(t.m_gameObject, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
        }

        // ---- finding scene objects (active ones only, as in Unity)
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in Engine.SceneObjects())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                if (rooted && go.m_transform.m_parent != null) continue;
                if (slash < 0) return go;
                var t = go.m_transform.FindStrict(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
