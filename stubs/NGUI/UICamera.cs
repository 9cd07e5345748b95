// Stand-in for NGUI: UICamera, the UI event camera. Notify is how the host delivers input to a GameObject.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	// The camera of the first enabled UICamera, else the main camera.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera uc in list)
			{
				if (uc == null || !uc.enabled) continue;
				Camera cam = NGUITools.Own<Camera>(uc.gameObject);
				if (cam != null) return cam;
			}
			return Camera.main;
		}
	}

	// NGUI sets this while it handles an event; between events it is the UI camera.
	public static Camera currentCamera { get { return mainCamera; } }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// Sends an event ("OnClick", "OnPress" with a bool, "OnDrag" with a Vector2, ...) to the scripts of an active
	// object, as NGUI does for the object under the touch: the game's handlers, UIEventListener and UIButton all get it.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
