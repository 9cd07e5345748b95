// Stand-in for NGUI: UIButton. A click runs its onClick list while it is enabled; the state picks the sprite shown.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swaps the target's sprite to match the button state and runs the onClick list on a click while
/// the button is enabled. Unlike NGUI's UIButton, a state change here tweens no colours, and
/// UIButton.current is not set while onClick runs.
/// </summary>
public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	[SerializeField] string mHoverSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] string mDisabledSprite;

	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] bool mInit;

	// The sprite of the target; the normal sprite defaults to the name it shows.
	UISprite sprite
	{
		get
		{
			if (!mInit)
			{
				mInit = true;
				if (tweenTarget == null) tweenTarget = gameObject;
				mSprite = tweenTarget.GetComponent<UISprite>();
				if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
			}
			return mSprite;
		}
	}

	public string normalSprite
	{
		get { if (!mInit) mSprite = sprite; return mNormalSprite; }
		set { if (!mInit) mSprite = sprite; mNormalSprite = value; if (mState == State.Normal) SetSprite(value); }
	}
	public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; if (mState == State.Hover) SetSprite(value); } }
	public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; if (mState == State.Pressed) SetSprite(value); } }
	public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; if (mState == State.Disabled) SetSprite(value); } }

	// Enabled, and its collider (when it has one) enabled.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = NGUITools.Own<Collider>(gameObject);
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = NGUITools.Own<Collider>(gameObject);
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(mHoverSprite); break;
			case State.Pressed: SetSprite(mPressedSprite); break;
			case State.Disabled: SetSprite(mDisabledSprite); break;
		}
	}

	void SetSprite(string name)
	{
		UISprite s = sprite;
		if (s != null && !string.IsNullOrEmpty(name) && s.spriteName != name) s.spriteName = name;
	}

	// Delivered by UICamera.Notify.
	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
