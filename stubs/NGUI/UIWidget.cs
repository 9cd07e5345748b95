// Stand-in for NGUI: UIWidget, a sized, coloured, depth-sorted element. Nothing is drawn; the values are kept.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[HideInInspector][SerializeField] protected Color mColor = Color.white;
	[HideInInspector][SerializeField] protected Pivot mPivot = Pivot.Center;
	[HideInInspector][SerializeField] protected int mWidth = 100;
	[HideInInspector][SerializeField] protected int mHeight = 100;
	[HideInInspector][SerializeField] protected int mDepth = 0;

	[System.NonSerialized] public bool mChanged = true;

	public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; mChanged = true; } } }

	public override float alpha { get { return mColor.a; } set { if (mColor.a != value) { mColor.a = value; mChanged = true; } } }

	// Own alpha times the alpha of the panel that holds the widget.
	public float finalAlpha
	{
		get
		{
			UIPanel p = NGUITools.FindInParents<UIPanel>(cachedTransform);
			return mColor.a * ((p != null) ? p.alpha : 1f);
		}
	}

	public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; mChanged = true; } } }

	public Pivot pivot { get { return mPivot; } set { if (mPivot != value) { mPivot = value; mChanged = true; } } }

	// The pivot as a fraction of the size, from the bottom-left corner.
	public Vector2 pivotOffset
	{
		get
		{
			float x = (mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft) ? 0f :
				(mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) ? 1f : 0.5f;
			float y = (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) ? 0f :
				(mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight) ? 1f : 0.5f;
			return new Vector2(x, y);
		}
	}

	public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public virtual Vector4 border { get { return Vector4.zero; } set { } }

	public virtual Material material { get { return null; } set { } }

	public virtual Texture mainTexture { get { Material mat = material; return (mat != null) ? mat.mainTexture : null; } }

	// Active, enabled and not faded out (no clipping is computed).
	public bool isVisible { get { return enabled && cachedGameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (mWidth != w || mHeight != h) { mWidth = w; mHeight = h; mChanged = true; }
	}

	public void Invalidate(bool includeChildren) { mChanged = true; }

	public void MarkAsChanged() { mChanged = true; }

	public void RemoveFromPanel() { }

	public virtual void MakePixelPerfect() { }

	// Geometry is never drawn here; subclasses may still fill it.
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}
