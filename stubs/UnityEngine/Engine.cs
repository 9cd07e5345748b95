// Stand-in for the Unity engine: the engine loop itself (not a Unity API). The host or a test drives it:
//   Engine.RegisterScene(0, "Logo", () => Engine.Spawn("Logo").AddComponent<CompanyLogo>());
//   Engine.LoadScene(0);            // drops the scene's objects, runs the builder (Awake/OnEnable run as objects are made)
//   Engine.Spawn("UI/UIRoot")       // in a builder: a scene object built from the view at that Resources path, or a
//                                   //   blank placeholder named after it when there is none (see View.cs)
//   Engine.Frame(1f / 30);          // one frame: Start, FixedUpdate, triggers, Update, coroutines, Invoke, LateUpdate,
//   Engine.Frames(30);              //   OnGUI for the mouse events (GUI.cs), end-of-frame coroutines, deferred Destroy, pending scene load
//   Engine.Log += (type, text) => ...;  Engine.EchoLog = false;   // Debug.Log* lines
//   Engine.Reset();                 // drops every object (DontDestroyOnLoad too) and resets Time/Input/scene state
//   Engine.Pause(true)              // OnApplicationPause(true) to every live script
// Input feeding is in Input.cs (Engine.PressKey, Engine.MouseDown/MouseMove/MouseUp...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static partial class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        static readonly List<(Object obj, float time)> s_destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> s_scenes = new Dictionary<int, (string, Action)>();
        static readonly List<AsyncOperation> s_asyncLoads = new List<AsyncOperation>();
        static int s_pendingLoad = -1;
        static bool s_inFrame;
        static bool s_dirty;

        /// <summary>Every Debug.Log* line (type, text).</summary>
        public static event Action<LogType, string> Log;
        /// <summary>Print Debug.Log* lines to Console.Out (default true).</summary>
        public static bool EchoLog = true;
        /// <summary>The scene now loaded (-1 before any).</summary>
        public static int CurrentScene { get; private set; } = -1;

        internal static void RaiseLog(LogType type, string text) { Log?.Invoke(type, text); }

        // ---------------------------------------------------------------- scenes
        public static void RegisterScene(int index, string name, Action build) { s_scenes[index] = (name, build); }

        /// <summary>Loads a registered scene now (from game code during a frame: at the end of that frame).</summary>
        public static void LoadScene(int index)
        {
            if (s_inFrame) { s_pendingLoad = index; return; }
            LoadSceneNow(index);
        }
        static void LoadSceneNow(int index)
        {
            if (!s_scenes.TryGetValue(index, out var scene))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (var go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
            Sweep();
            CurrentScene = index;
            scene.build?.Invoke();
        }

        /// <summary>For scene builders: puts a copy of the view at that Resources path (or a blank placeholder named
        /// after it) into the scene under its own name, as if it were authored in the scene.</summary>
        public static GameObject Spawn(string path)
        {
            var template = (GameObject)Resources.Load(path, typeof(GameObject));
            return (GameObject)Clone.Instantiate(template, null, false, null, null, template.name);
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation { m_sceneIndex = index, m_frame = Time.frameCount };
            s_asyncLoads.Add(op);
            return op;
        }

        // ---------------------------------------------------------------- frames
        public static void Frames(int n, float dt = 1f / 30f) { for (int i = 0; i < n; i++) Frame(dt); }

        public static void Frame(float dt)
        {
            if (s_inFrame) throw new InvalidOperationException("Engine.Frame called from inside a frame");
            s_inFrame = true;
            try
            {
                Input.BeginFrame();
                Time.Advance(dt);
                RunStarts();
                int steps = 0;
                // At most 10 fixed steps run in one frame, and any time still owed is then
                // dropped. Unity limits catch-up through Time.maximumDeltaTime instead, so a long
                // frame here can give fewer FixedUpdate calls than Unity would run.
                while (Time.s_fixedAccum >= Time.fixedDeltaTime && steps < 10)
                {
                    Time.s_fixedAccum -= Time.fixedDeltaTime;
                    Time.s_fixedTime += Time.fixedDeltaTime;
                    steps++;
                    Time.s_inFixed = true;
                    try
                    {
                        Each("FixedUpdate");
                        Physics.Step();
                        Scheduler.RunPhase(Scheduler.Phase.Fixed);
                    }
                    finally { Time.s_inFixed = false; }
                }
                if (steps == 10) Time.s_fixedAccum = 0f;
                RunStarts();
                Each("Update");
                Scheduler.RunPhase(Scheduler.Phase.Normal);
                Scheduler.RunInvokes();
                RunStarts();
                Each("LateUpdate");
                // OnGUI is called only for the frame's mouse-down and mouse-up events, with no
                // Layout or Repaint pass. Unity calls OnGUI at least once every frame for those
                // passes, so OnGUI code here runs only on clicks.
                GUIEvents();
                Scheduler.RunPhase(Scheduler.Phase.EndOfFrame);
                RunDestroys();
                RunAsyncLoads();
            }
            finally { s_inFrame = false; }
            if (s_pendingLoad >= 0) { int i = s_pendingLoad; s_pendingLoad = -1; LoadSceneNow(i); }
            Sweep();
        }

        static void Each(string message)
        {
            // Scripts get each message in the order they were registered. Unity promises no such
            // order unless script execution order is set.
            foreach (var mb in s_behaviours.ToArray())
                if (mb.m_liveEnabled && mb.m_started && !mb.m_destroyed) Messages.Call(mb, message);
        }

        static void RunStarts()
        {
            while (s_pendingStart.Count > 0)
            {
                var list = s_pendingStart.ToArray();
                s_pendingStart.Clear();
                foreach (var mb in list)
                {
                    mb.m_startPending = false;
                    if (mb.m_destroyed || mb.m_started || !mb.m_liveEnabled) continue;
                    mb.m_started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        static void RunDestroys()
        {
            if (s_destroyQueue.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < s_destroyQueue.Count; i++)
                if (s_destroyQueue[i].time <= Time.time) { due.Add(s_destroyQueue[i].obj); s_destroyQueue.RemoveAt(i); i--; }
            foreach (var o in due) DestroyNow(o);
        }

        static void RunAsyncLoads()
        {
            foreach (var op in s_asyncLoads.ToArray())
            {
                if (op.m_frame >= Time.frameCount) continue;
                // Progress jumps straight to 0.9 once a later frame runs, with none of the
                // in-between values Unity reports while loading. With activation allowed, the
                // scene then loads right after this frame ends.
                op.m_progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                s_asyncLoads.Remove(op);
                s_pendingLoad = op.m_sceneIndex;
                op.m_progress = 1f;
                op.m_isDone = true;
            }
        }

        // ---------------------------------------------------------------- registry
        internal static void Register(GameObject go) { s_objects.Add(go); }

        /// <summary>The scene's root objects (for the host's screen listing).</summary>
        public static GameObject[] RootObjects() { return s_objects.FindAll(go => !go.m_destroyed && go.m_transform.m_parent == null && !go.m_asset).ToArray(); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in s_objects.ToArray()) if (!go.m_destroyed) yield return go;
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var go in s_objects)
            {
                if (go.m_destroyed || go.m_transform.m_parent != null) continue;
                if (go.m_transform == t) return i;
                i++;
            }
            return 0;
        }

        internal static List<Object> FindObjects(Type type)
        {
            var r = new List<Object>();
            foreach (var go in s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (var c in go.m_components) if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r;
        }

        static void Sweep()
        {
            if (!s_dirty) return;
            s_dirty = false;
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        // ---------------------------------------------------------------- components and activation
        internal static Component AddComponent(GameObject go, Type t)
        {
            if (t == null || go == null) return null;
            if (t == typeof(Transform)) return go.m_transform;
            if (t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t))
            {
                Debug.LogError("AddComponent: cannot add " + t.Name + " to " + go.name);
                return null;
            }
            foreach (var attr in t.GetCustomAttributes(true))
            {
                if (attr.GetType().Name != "RequireComponent") continue;
                foreach (var req in RequiredTypes(attr))
                    if (req != t && req.IsAssignableFrom(t) == false && go.m_components.Find(c => req.IsInstanceOfType(c)) == null)
                        AddComponent(go, req);
            }
            var comp = (Component)Activator.CreateInstance(t, true);
            comp.m_gameObject = go;
            go.m_components.Add(comp);
            if (go.m_blank) Placeholders.Prepare(comp);
            ComponentAdded(comp);
            return comp;
        }

        static IEnumerable<Type> RequiredTypes(object attr)
        {
            foreach (var f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == typeof(Type) && f.GetValue(attr) is Type ft) yield return ft;
            foreach (var p in attr.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                if (p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0 && p.GetValue(attr) is Type pt) yield return pt;
        }

        // A component now on its object: a script on a live object is registered and, if the object is active, woken.
        internal static void ComponentAdded(Component comp, bool wake = true)
        {
            var go = comp.m_gameObject;
            if (go.m_asset) return;
            if (comp is MonoBehaviour mb)
            {
                s_behaviours.Add(mb);
                if (wake && go.activeInHierarchy) Wake(mb);
            }
            else if (wake && comp is Behaviour b && go.activeInHierarchy) { b.m_awoken = true; b.m_liveEnabled = b.m_enabled; }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_liveEnabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
            {
                mb.m_liveEnabled = true;
                Messages.Call(mb, "OnEnable");
                QueueStart(mb);
            }
        }

        static void QueueStart(MonoBehaviour mb)
        {
            if (mb.m_started || mb.m_startPending) return;
            mb.m_startPending = true;
            s_pendingStart.Add(mb);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            var go = b.m_gameObject;
            if (go == null || go.m_asset || b.m_destroyed) return;
            if (!(b is MonoBehaviour mb))
            {
                if (go.activeInHierarchy) b.m_liveEnabled = b.m_enabled;
                return;
            }
            if (!mb.m_awoken || !go.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_liveEnabled)
            {
                mb.m_liveEnabled = true;
                Messages.Call(mb, "OnEnable");
                QueueStart(mb);
            }
            else if (!mb.m_enabled && mb.m_liveEnabled)
            {
                mb.m_liveEnabled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // The object's activeInHierarchy may have changed (SetActive or a new parent): Awake/OnEnable or OnDisable below it.
        internal static void OnActiveChanged(GameObject go, bool was)
        {
            if (go.m_asset || go.m_destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == was) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb) { if (go.activeInHierarchy) Wake(mb); }
                else if (c is Behaviour b) { b.m_awoken = true; b.m_liveEnabled = b.m_enabled; }
            }
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Activate(ch.m_gameObject);
        }

        static void Deactivate(GameObject go)
        {
            if (go.m_destroyed) return;
            foreach (var c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.Stop(mb, x => true);
                    if (mb.m_liveEnabled) { mb.m_liveEnabled = false; Messages.Call(mb, "OnDisable"); }
                }
                else if (c is Behaviour b) b.m_liveEnabled = false;
            }
            foreach (var ch in go.m_transform.m_children.ToArray())
                if (ch.m_gameObject.m_activeSelf) Deactivate(ch.m_gameObject);
        }

        // ---------------------------------------------------------------- destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            foreach (var e in s_destroyQueue) if (ReferenceEquals(e.obj, obj) && e.time <= Time.time + t) return;
            s_destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            s_dirty = true;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                var p = go.m_transform.m_parent;
                if (p != null) p.m_children.Remove(go.m_transform);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.Stop(mb, x => true);
                    Scheduler.CancelInvoke(mb, null);
                    if (mb.m_liveEnabled) { mb.m_liveEnabled = false; Messages.Call(mb, "OnDisable"); }
                    if (mb.m_awoken && !c.m_gameObject.m_asset) Messages.Call(mb, "OnDestroy");
                }
                c.m_destroyed = true;
                c.m_gameObject?.m_components.Remove(c);
                Physics.Forget(c);
                return;
            }
            obj.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var ch in go.m_transform.m_children.ToArray()) DestroyTree(ch.m_gameObject);
            foreach (var c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.Stop(mb, x => true);
                    Scheduler.CancelInvoke(mb, null);
                    if (mb.m_awoken && !go.m_asset) Messages.Call(mb, "OnDestroy");
                }
                Physics.Forget(c);
            }
            foreach (var c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
        }

        // ---------------------------------------------------------------- application messages
        /// <summary>Sends OnApplicationPause(paused) to every live script.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        internal static void Broadcast(string message, object arg)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                {
                    if (arg == null) Messages.Call(mb, message); else Messages.Call(mb, message, arg);
                }
        }

        // ---------------------------------------------------------------- types by name
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_types.TryGetValue(name, out var t)) return t;
            var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft") && !a.FullName.StartsWith("xunit")).ToArray();
            foreach (var a in asms) { t = a.GetType(name, false); if (t != null) break; }
            if (t == null)
                foreach (var a in asms)
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    t = types.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x)) ?? types.FirstOrDefault(x => x.Name == name);
                    if (t != null) break;
                }
            if (t != null) s_types[name] = t;
            return t;
        }

        // ---------------------------------------------------------------- reset (tests)
        public static void Reset()
        {
            foreach (var go in s_objects)
            {
                foreach (var c in go.m_components) c.m_destroyed = true;
                go.m_destroyed = true;
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingStart.Clear();
            s_destroyQueue.Clear();
            s_asyncLoads.Clear();
            s_pendingLoad = -1;
            s_dirty = false;
            CurrentScene = -1;
            Scheduler.Reset();
            Physics.Reset();
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
        }
    }
}
