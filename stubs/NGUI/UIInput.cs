// Stand-in for NGUI: UIInput, a text field. Its value shows in its label (the default text while empty); changes
// run onChange, and Submit (what the host calls for typed text) runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	static UIInput selection;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue;

	[System.NonSerialized] string mDefaultText = "";
	[System.NonSerialized] bool mInit;

	void Start() { Init(); }

	// The label, and its first text as the default text.
	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) mDefaultText = label.text;
		if (!string.IsNullOrEmpty(mValue)) UpdateLabel();
	}

	public string value
	{
		get { Init(); return mValue ?? ""; }
		set
		{
			Init();
			string v = value ?? "";
			if (v == (mValue ?? "")) return;
			mValue = v;
			UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value) selection = this;
			else if (selection == this) selection = null;
			UpdateLabel();
		}
	}

	public void UpdateLabel()
	{
		Init();
		if (label == null) return;
		label.text = (string.IsNullOrEmpty(mValue) && !isSelected) ? mDefaultText : (mValue ?? "");
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
