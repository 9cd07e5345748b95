// Stand-in for the Unity engine: coroutines, yield instructions, AsyncOperation and Invoke, run on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Scheduler.Phase phase;
        internal float resumeTime;
        internal object waitFor;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A scene load in progress (Application.LoadLevelAsync).
    public class AsyncOperation : YieldInstruction
    {
        internal int m_sceneIndex = -1;
        internal int m_frame;
        internal float m_progress;
        internal bool m_isDone;
        public bool isDone { get { return m_isDone; } }
        public float progress { get { return m_progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    internal static class Scheduler
    {
        internal enum Phase { Normal, Fixed, EndOfFrame }

        static readonly List<Coroutine> s_running = new List<Coroutine>();

        sealed class InvokeEntry { public MonoBehaviour mb; public string name; public float time; public float rate; }
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

        internal static void Reset() { s_running.Clear(); s_invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            // A null routine returns null here with nothing logged, whereas Unity's StartCoroutine
            // throws a NullReferenceException for a null routine.
            if (routine == null) return null;
            if (mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, methodName = methodName, root = routine };
            c.stack.Push(routine);
            s_running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in s_running.ToArray())
                if (c.owner == (object)mb && !c.done && which(c)) { c.done = true; s_running.Remove(c); }
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner.m_destroyed) { Finish(c); return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.phase = Phase.Normal;
                c.waitFor = null;
                c.resumeTime = 0f;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: c.resumeTime = Time.time + w.m_Seconds; return;
                    case WaitForFixedUpdate _: c.phase = Phase.Fixed; return;
                    case WaitForEndOfFrame _: c.phase = Phase.EndOfFrame; return;
                    case Coroutine other: c.waitFor = other; return;
                    case AsyncOperation op: c.waitFor = op; return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine c) { c.done = true; s_running.Remove(c); }

        static bool Ready(Coroutine c, Phase phase)
        {
            if (c.phase != phase) return false;
            if (c.resumeTime > 0f && Time.time < c.resumeTime) return false;
            if (c.waitFor is Coroutine o && !o.done) return false;
            if (c.waitFor is AsyncOperation op && !op.isDone) return false;
            return true;
        }

        internal static void RunPhase(Phase phase)
        {
            foreach (var c in s_running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_destroyed || !c.owner.m_gameObject.activeInHierarchy) { Finish(c); continue; }
                if (!Ready(c, phase)) continue;
                if (c.stack.Count == 0) { Finish(c); continue; }
                Step(c);
            }
        }

        // ---- Invoke / InvokeRepeating
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            s_invokes.Add(new InvokeEntry { mb = mb, name = name, time = Time.time + Math.Max(0f, time), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_invokes.RemoveAll(e => e.mb == (object)mb && (name == null || e.name == name));
        }
        internal static void RunInvokes()
        {
            foreach (var e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e)) continue;
                if (e.mb.m_destroyed) { s_invokes.Remove(e); continue; }
                if (e.time > Time.time) continue;
                if (e.rate > 0f) e.time += e.rate; else s_invokes.Remove(e);
                var m = Messages.Find(e.mb.GetType(), e.name, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called."); continue; }
                Messages.Invoke(e.mb, m, null);
            }
        }
    }
}
