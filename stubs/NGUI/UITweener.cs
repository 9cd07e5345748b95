// Stand-in for NGUI: UITweener, the base of the Tween* components. After `delay` it moves its value from `from`
// to `to` in `duration` (unscaled time when ignoreTimeScale), then runs onFinished and sends callWhenFinished to
// eventReceiver and turns itself off. Loop and PingPong keep running.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	[System.NonSerialized] bool mStarted;
	[System.NonSerialized] float mStartTime;
	[System.NonSerialized] float mFactor;
	[System.NonSerialized] float mDirection = 1f;

	float amountPerDelta { get { return mDirection * ((duration > 0f) ? 1f / duration : 1000f); } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
			mFactor = Mathf.Clamp01(mFactor);
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor, false);
	}

	void OnDisable() { mStarted = false; }

	// Runs forward (from -> to) or in reverse from where it stands.
	public void Play(bool forward = true)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayReverse() { Play(false); }

	// Back to the start of the current direction, the delay counted again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (mDirection < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
		else if (method == Method.EaseInOut) f = f * f * (3f - 2f * f);
		OnUpdate(f, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
