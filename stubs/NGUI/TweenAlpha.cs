// Stand-in for NGUI: TweenAlpha, tweening the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = NGUITools.Own<UIRect>(gameObject);
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}
