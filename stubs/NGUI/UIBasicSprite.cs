// Stand-in for NGUI: UIBasicSprite, the sprite base (type, flip, fill amount, and the quad fill its subclasses call).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public enum AdvancedType { Invisible, Sliced }

	[HideInInspector][SerializeField] protected Type mType = Type.Simple;
	[HideInInspector][SerializeField] protected Flip mFlip = Flip.Nothing;
	[HideInInspector][SerializeField] protected float mFillAmount = 1f;

	[System.NonSerialized] public AdvancedType centerType = AdvancedType.Sliced;

	public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }

	public float fillAmount
	{
		get { return mFillAmount; }
		set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; mChanged = true; } }
	}

	public virtual float pixelSize { get { return 1f; } }

	public virtual bool premultipliedAlpha { get { return false; } }

	// One quad over the widget with the outer texture rectangle (slicing and tiling are not drawn here).
	protected void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, Rect outer, Rect inner)
	{
		Vector2 po = pivotOffset;
		float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
		verts.Add(new Vector3(x0, y0));
		verts.Add(new Vector3(x0, y0 + mHeight));
		verts.Add(new Vector3(x0 + mWidth, y0 + mHeight));
		verts.Add(new Vector3(x0 + mWidth, y0));
		uvs.Add(new Vector2(outer.xMin, outer.yMin));
		uvs.Add(new Vector2(outer.xMin, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMin));
		Color c = color;
		c.a = finalAlpha;
		Color32 c32 = c;
		for (int i = 0; i < 4; ++i) cols.Add(c32);
	}
}
