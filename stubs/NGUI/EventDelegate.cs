// Stand-in for NGUI: EventDelegate, a callback or a (target, method name) pair wired in the inspector, kept in lists.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCachedCallback = call; }

	// Runs the callback, or the named method of the target (any visibility, no arguments).
	public bool Execute()
	{
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
				BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(m.IsStatic ? null : mTarget, null);
			return true;
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A callback may change the list, so run over a copy.
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.mCachedCallback != null && del.mCachedCallback.Equals(callback)) return del;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}
}
