// Stand-in for NGUI: SpringPanel, which eases a panel's local position to a target over (unscaled) time.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		// Closes the same share of the gap each unit of time, faster with more strength.
		float k = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, k);
		if ((target - pos).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = NGUITools.Own<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
