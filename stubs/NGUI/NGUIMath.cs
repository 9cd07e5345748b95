// Stand-in for NGUI: NGUIMath, the conversions the game calls.
using UnityEngine;

public static class NGUIMath
{
	// A pixel rectangle measured from the top-left of a texture, as texture coordinates (from the bottom-left).
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0) return rect;
		return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
	}

	// A screen position in the local space of the transform, through the camera that draws its layer.
	public static Vector2 ScreenToPixels(Vector2 pos, Transform relativeTo)
	{
		Camera cam = NGUITools.FindCameraForLayer(relativeTo.gameObject.layer);
		if (cam == null) return pos;
		Vector3 wp = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
		return relativeTo.InverseTransformPoint(wp);
	}
}
