// Stand-in for NGUI: UIRoot, which scales the UI so that manualHeight pixels span two world units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Start() { UpdateScale(); }
	void Update() { UpdateScale(); }

	void UpdateScale()
	{
		if (manualHeight <= 0) return;
		float s = 2f / manualHeight;
		if (transform.localScale.x != s || transform.localScale.y != s || transform.localScale.z != s)
			transform.localScale = new Vector3(s, s, s);
	}
}
