/*
 * Each frame, projects two marker transforms through a source camera into a normalized screen
 * rectangle. It makes that rectangle this camera's viewport and scales the orthographic size by
 * the rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Attach to camera viewports to crop out the biggest part of your NGUI panel's widgets.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// On a 1000x800 screen with topLeft at (100,600) and bottomRight at (500,200) pixels,
			// the rect is x 0.1, y 0.25, w 0.4, h 0.5; y comes from bottomRight because screen y
			// grows upward.
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
