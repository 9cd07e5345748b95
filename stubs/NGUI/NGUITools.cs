// Stand-in for NGUI: NGUITools, the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// A component on the object itself, never a placeholder one (inner lookups of the stand-in).
	internal static T Own<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		T[] found = go.GetComponents<T>();
		return (found.Length > 0) ? found[0] : null;
	}

	// The component on the object or on the nearest of its parents that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return (go == null) ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = Own<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	// Activating also turns on the children when none of them is on (NGUI's compatibility rule); deactivating
	// turns off the object only.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}

	// Cameras carry no culling masks here: a UI camera on that layer, else a camera on that layer, else the main one.
	public static Camera FindCameraForLayer(int layer)
	{
		Camera cam = UICamera.mainCamera;
		if (cam != null && cam.gameObject.layer == layer) return cam;
		Camera main = Camera.main;
		if (main != null && main.gameObject.layer == layer) return main;
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera c = (Camera)o;
			if (c.enabled && c.gameObject.layer == layer) return c;
		}
		return (main != null) ? main : cam;
	}

	// Premultiplied alpha.
	public static Color ApplyPMA(Color c)
	{
		if (c.a != 1f) { c.r *= c.a; c.g *= c.a; c.b *= c.a; }
		return c;
	}
}
