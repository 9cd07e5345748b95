// Stand-in for NGUI: UIToggle, an on/off switch; switching one on in a group switches the others of the group off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
	public bool startsActive = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted;

	// Before Start the value is the starting one.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group && t.mStarted) t.Set(false);
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}
}
