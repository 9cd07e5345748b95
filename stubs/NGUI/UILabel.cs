// Stand-in for NGUI: UILabel, a text widget. The text and settings are kept; no glyphs are laid out.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely }

	[HideInInspector][SerializeField] string mText = "";
	[HideInInspector][SerializeField] int mFontSize = 16;
	[HideInInspector][SerializeField] UIFont mFont;
	[HideInInspector][SerializeField] Font mTrueTypeFont;
	[HideInInspector][SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[HideInInspector][SerializeField] int mSpacingY = 0;
	[HideInInspector][SerializeField] int mMaxLineCount = 0;

	public string text
	{
		get { return mText; }
		set { string v = value ?? ""; if (mText != v) { mText = v; mChanged = true; } }
	}

	public int fontSize { get { return mFontSize; } set { if (mFontSize != value) { mFontSize = value; mChanged = true; } } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; mChanged = true; } }
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; mChanged = true; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; mChanged = true; } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; mChanged = true; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; mChanged = true; } }

	// NGUI hands the label's settings to its text layout here; there is no text layout in the stand-in.
	public void UpdateNGUIText() { }
}
