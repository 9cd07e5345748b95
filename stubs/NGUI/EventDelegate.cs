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
	[SerializeField] object[] mParameters; // the values set in the inspector for a method with parameters
	Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCachedCallback = call; }

	// Runs the callback, or the named method of the target (any visibility) with the inspector's parameters.
	public bool Execute()
	{
		if (mCachedCallback != null) { mCachedCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		object[] args = mParameters != null && mParameters.Length > 0 ? mParameters : null;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public |
				BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != mMethodName || m.GetParameters().Length != (args == null ? 0 : args.Length)) continue;
				m.Invoke(m.IsStatic ? null : mTarget, args);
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
