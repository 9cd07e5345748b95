// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines and Invoke calls go to Scheduler, tied to this behaviour. The string form of
    /// StartCoroutine finds the method through Messages, needs an IEnumerator return type and an
    /// active game object, and records the name so StopCoroutine(string) can match it.
    /// ScriptableObject.CreateInstance builds the object through Activator, then sends Awake and
    /// then OnEnable.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        internal bool m_startPending;

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines (Coroutines.cs runs them)
        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            return Scheduler.Start(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Scheduler.Stop(this, c => c.root == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Scheduler.Stop(this, c => c == routine); }
        public void StopAllCoroutines() { Scheduler.Stop(this, c => true); }

        // ---- Invoke (scaled time)
        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F)"); return; }
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Messages.Call(o, "Awake");
            Messages.Call(o, "OnEnable");
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
