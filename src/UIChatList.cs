/*
 * Keeps a bounded history of chat paragraphs and draws their inline icons as atlas quads. A linked
 * UIChatLabel draws the text from the same paragraph list. Add creates or recycles a Paragraph and
 * passes it to MyGUIText to be wrapped from where the previous paragraph ended. It then appends
 * the paragraph and shifts all offsets up so the oldest starts near zero. OnDrag clamps a vertical
 * scroll offset, deltaY, and OnFill turns it into a top edge, hands that edge to the label as
 * mHorizontalScrollOffset, and emits icon quads for paragraphs whose start lies in view. textLabel
 * must be set, or found in OnInit, before Add is called.
 */
using UnityEngine;
using System;


public class UIChatList : UIBasicSprite
{
	public UIChatLabel			textLabel;
	public UIProgressBar		scrollBar;

	public enum Style
	{
		/// <summary>
		/// Text view wraps around and recycles old lines over and over again,
		/// while keeping an optional scroll history of specified depth.
		/// </summary>

		Text,

		/// <summary>
		/// Chat content. Text fills the content from bottom to top,
		/// with the most recently added line visible at the bottom.
		/// </summary>

		Chat,
	}

	public Style			style;

	protected float				mScroll;
	protected int				mTotalLines;
	protected int				mLastWidth;
	protected int				mLastHeight;

	/// <summary>
	/// Most paragraphs kept; once the list holds this many, Add reuses the oldest Paragraph object
	/// for the new text instead of allocating one.
	/// </summary>
	public int				paragraphHistory = 50;

	protected char[]			mSeparator = new char[] { '\n' };

	protected BetterList<Paragraph> mParagraphs = new BetterList<Paragraph>();

    public int spacing = 5;                         // 聊天内容默认行距
    /// <summary>
    /// Besides being passed to WrapText, OnFill uses it as the icon quad scale and to size icon
    /// height.
    /// </summary>
    public float iconScaleRate = 1;                 // 小图尺寸比例
	// Whether the sprite should be filled in the center.
	[HideInInspector][SerializeField] private bool mFillCenter = true;

	/// <summary>
	/// 数据结构
	/// </summary>
	public class IconInfo
	{
		public UISpriteData			sprite;
		public Vector2				offset;
	}
	/// <summary>
	/// 数据结构
	/// </summary>
	public class TextInfo
	{
		public string           text;
		public Vector2			offset;
		public Color			color;
	}

	/// <summary>
	/// 数据结构
	/// </summary>
	public class Paragraph
	{
		public string text;
		public string userName;
		public int    user_id;
		/// <summary>
		/// Layout positions in pixels with y growing downward from the content top; the last
		/// paragraph's endOffset is where Add starts laying out the next one.
		/// </summary>
		public Vector2			startOffset;
		public Vector2			endOffset;
		/// <summary>
		/// Set to 1 by Add; getTrueSize treats a value above 1 as a paragraph that spans the full
		/// width.
		/// </summary>
		public int				line;
		public BetterList<IconInfo>		icons = new BetterList<IconInfo>();
		public BetterList<TextInfo>		texts = new BetterList<TextInfo>();
		/// <summary>
		/// 聊天更新
		/// </summary>
		public void Update(float value)
		{
			// Moves the paragraph and every icon and text piece up by value, keeping their
			// relative layout; UpdateParagraph calls this on each paragraph with the same amount.
			this.startOffset.y -= value;
			this.endOffset.y -= value;
			for (int i = 0; i < this.icons.size; i++) {
				this.icons.buffer [i].offset.y -= value;
			}
			
			for (int i = 0; i < this.texts.size; i++) {
				this.texts.buffer [i].offset.y -= value;
			}
		}

		public void Reset()
		{
			// Only the icon and text lists are replaced; text, userName, user_id and line are
			// overwritten by Add when the object is reused.
			icons = new BetterList<IconInfo>();
			texts = new BetterList<TextInfo>();
		}

		public IconInfo AddIconInfo(UISpriteData sprite, Vector2 offset)
		{
			IconInfo info = new IconInfo();
			info.sprite = sprite;
			info.offset = offset;
			icons.Add(info);
			return info;
		}

		public TextInfo AddTextInfo(string text, Vector2 offset, Color color)
		{
			TextInfo info = new TextInfo();
			info.text = text;
			info.offset = offset;
			info.color = color;
			texts.Add(info);
			return info;
		}
	}
	/// <summary>
	/// Whether the label has a valid font.
	/// </summary>
	
	public bool isValid { get { return textLabel != null; } }
	
	/// <summary>
	/// Scroll value from 0 to 1.
	/// </summary>
	public float scrollValue
	{
		get
		{
			return mScroll;
		}
		set
		{
			value = Mathf.Clamp01(value);
			
			// Nothing changes without a label or when the clamped value is unchanged. With a
			// scroll bar only the bar is set, and mScroll follows through OnScrollBar, which
			// OnInit hooks to the bar's onChange.
			if (isValid && mScroll != value)
			{
				if (scrollBar != null)
				{
					scrollBar.value = value;
				}
				else
				{
					mScroll = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Falls back to 20 when no label is set.
	/// </summary>
	protected float lineHeight { get { return (textLabel != null) ? (textLabel.fontSize + textLabel.spacingY) : 20f; } }
	
	protected int scrollHeight
	{
		get
		{
			if (!isValid) return 0;
			// Example: fontSize 20 plus spacingY 2 gives lineHeight 22; a 100-pixel label fits
			// floor(100/22) = 4 lines, so 10 total lines leave a scroll range of 6. Never
			// negative.
			int lh = Mathf.FloorToInt(textLabel.height / lineHeight);
			return Mathf.Max(0, mTotalLines - lh);
		}
	}

	public void Clear()
	{
		// Only the paragraph list is emptied; unlike setParaphEmpty, the label's scroll offset is
		// left as it was.
		mParagraphs.Clear ();
	}
	
	public override Material material { get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; } }

	/// <summary>
	/// Atlas used by the scroll bar.
	/// </summary>

	public UIAtlas atlas
	{
		get
		{
			return mAtlas;
		}
		set
		{
			if (mAtlas != value)
			{
				// The widget leaves its panel before its atlas, and so its material, changes; the
				// cached sprite belonged to the old atlas and is dropped.
				RemoveFromPanel();

				mAtlas = value;
				mSpriteSet = false;
				mSprite = null;

				// Automatically choose the first sprite
				if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
				{
					SetAtlasSprite(mAtlas.spriteList[0]);
					mSpriteName = mSprite.name;
				}

				// Re-link the sprite
				if (!string.IsNullOrEmpty(mSpriteName))
				{
					// Clearing the name first makes the spriteName setter see a change, which
					// marks the sprite for re-lookup in the new atlas.
					string sp = mSpriteName;
					mSpriteName = "";
					spriteName = sp;
					MarkAsChanged();
				}
			}
		}
	}

	/// <summary>
	/// Sprite within the atlas used to display the widget.
	/// </summary>

	public string spriteName
	{
		get
		{
			return mSpriteName;
		}
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				// If the sprite name hasn't been set yet, no need to do anything
				if (string.IsNullOrEmpty(mSpriteName)) return;

				// Clear the sprite name and the sprite reference
				mSpriteName = "";
				mSprite = null;
				mChanged = true;
				mSpriteSet = false;
			}
			else if (mSpriteName != value)
			{
				// If the sprite changes, reset the scroll bar
				mSpriteName = value;
				mSprite = null;
				mChanged = true;
				mSpriteSet = false;
			}
		}
	}

	/// <summary>
	/// Whether the sprite will fill the center.
	/// </summary>

	[System.Obsolete("Use 'centerType' instead")]
	
	public bool fillCenter
	{
		get
		{
			// Maps onto centerType: a filled centre means anything but Invisible, and turning it
			// on selects Sliced.
			return centerType != AdvancedType.Invisible;
		}
		set
		{
			if (value != (centerType != AdvancedType.Invisible))
			{
				centerType = value ? AdvancedType.Sliced : AdvancedType.Invisible;
				MarkAsChanged();
			}
		}
	}

	/// <summary>
	/// Sprite's border used with scrollbars.
	/// </summary>

	public override Vector4 border
	{
		get
		{
			// Components follow Vector4 x, y, z, w as left, bottom, right, top; without a sprite
			// the base border is used.
			UISpriteData sp = GetAtlasSprite();
			if (sp == null) return base.border;
			return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
		}
	}

	/// <summary>
	/// Size of the pixel.
	/// </summary>

	public override float pixelSize
	{
		get
		{
			return (mAtlas != null) ? mAtlas.pixelSize : 1f;
		}
	}

	/// <summary>
	/// Minimum allowed width for this widget.
	/// </summary>

	public override int minWidth
	{
		get
		{
			if (type == Type.Sliced || type == Type.Advanced)
			{
				// Left and right borders plus horizontal padding, rounded up to an even number;
				// borders 5 and 6 with no padding give 11, returned as 12 unless the base minimum
				// is larger.
				Vector4 b = border * pixelSize;
				int min = Mathf.RoundToInt(b.x + b.z);

				UISpriteData sp = GetAtlasSprite();
				if (sp != null) min += sp.paddingLeft + sp.paddingRight;
				return Mathf.Max(base.minWidth, ((min & 1) == 1) ? min + 1 : min);
			}
			return base.minWidth;
		}
	}

	/// <summary>
	/// Minimum allowed height for this widget.
	/// </summary>

	public override int minHeight
	{
		get
		{
			if (type == Type.Sliced || type == Type.Advanced)
			{
				// Same rule as minWidth, using bottom and top borders and vertical padding.
				Vector4 b = border * pixelSize;
				int min = Mathf.RoundToInt(b.y + b.w);

				UISpriteData sp = GetAtlasSprite();
				if (sp != null) min += sp.paddingTop + sp.paddingBottom;
				return Mathf.Max(base.minHeight, ((min & 1) == 1) ? min + 1 : min);
			}
			return base.minHeight;
		}
	}

	/// <summary>
	/// Determine the final drawing dimensions, based on the passed rect.
	/// </summary>

	public Vector4 drawingDimensions(float offsetX, float offsetY, Rect outer)
	{
        // The rect is centred on the widget horizontally and hangs down from offsetY. Example with
        // pixelSize 1, mWidth 200, offsetX 10, offsetY 30 and a 24x20 rect: left -90, bottom -50,
        // right -66, top -30.
        float left = offsetX * pixelSize - mWidth * pixelSize / 2;
		float bottom = -offsetY * pixelSize - (outer.height)*pixelSize;
		float right = left + (float)(outer.width * pixelSize ) ;
		float top = bottom + (float)(outer.height * pixelSize  );

		return new Vector4(left, bottom, right, top);
	}

	/// <summary>
	/// Whether the texture has premultiplied alpha.
	/// </summary>

	public override bool premultipliedAlpha { get { return (mAtlas != null) && mAtlas.premultipliedAlpha; } }

	[HideInInspector][SerializeField] private UIAtlas mAtlas;
	[HideInInspector][SerializeField] private string mSpriteName;

	[System.NonSerialized] protected UISpriteData mSprite;
	private bool mSpriteSet = false;

	/// <summary>
	/// Retrieve the atlas sprite referenced by the spriteName field.
	/// </summary>

	public UISpriteData GetAtlasSprite ()
	{
		// A cleared flag discards the cached sprite so it is looked up again by name.
		if (!mSpriteSet) mSprite = null;

		if (mSprite == null && mAtlas != null)
		{
			if (!string.IsNullOrEmpty(mSpriteName))
			{
				// A name missing from the atlas returns null without falling back; the
				// first-sprite fallback below runs only when no name is set.
				UISpriteData sp = mAtlas.GetSprite(mSpriteName);
				if (sp == null) return null;
				SetAtlasSprite(sp);
			}
	        // Automatically choose the first available sprite
			if (mSprite == null && mAtlas.spriteList.Count > 0)
			{
				UISpriteData sp = mAtlas.spriteList[0];
				if (sp == null) return null;
				SetAtlasSprite(sp);

				if (mSprite == null)
				{
					Debug.Log(mAtlas.name + " seems to have a null sprite!");
					return null;
				}
				mSpriteName = mSprite.name;
			}
		}
		return mSprite;
	}

	/// <summary>
	/// Refresh the texture and the sprite references after changing the sprite.
	/// </summary>

	protected void SetAtlasSprite (UISpriteData sp)
	{
		mChanged = true;
		mSpriteSet = true;

		if (sp != null)
		{
			mSprite = sp;
			mSpriteName = mSprite.name;
		}
		else
		{
			// With null, the previous sprite's name is kept before the reference is cleared, so a
			// later lookup by name can find it again.
			mSpriteName = (mSprite != null) ? mSprite.name : "";
			mSprite = sp;
		}
	}

	protected float deltaY;
	/// <summary>
	/// Adjust the scroll bar size to always match the sprite's proportions.
	/// </summary>

	public override void MakePixelPerfect ()
	{
		if (!isValid) return;
		base.MakePixelPerfect();

		if (mType == Type.Tiled) return;

		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;

		// Atlas sprites are by definition pixel-perfect, so we just snap them the usual way
		Texture tex = mainTexture;

		if (tex == null) return;

		// Simple, Filled and border-less sprites take the sprite's size plus padding, scaled by
		// pixelSize and rounded up to even numbers; sliced or advanced sprites with a border keep
		// their size.
		if (mType == Type.Simple || mType == Type.Filled || !sp.hasBorder)
		{
			if (tex != null)
			{
				int x = Mathf.RoundToInt(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight));
				int y = Mathf.RoundToInt(pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
				if ((x & 1) == 1) ++x;
				if ((y & 1) == 1) ++y;
				width = x;
				height = y;
			}
		}
	}
	
	protected override void OnInit ()
	{
		// Legacy support -- mFillCenter is not relevant for chat
		if (!mFillCenter)
		{
			mFillCenter = true;
			centerType = UIBasicSprite.AdvancedType.Invisible;
		}

		base.OnInit();

		// Hook up the scroll bar's event listeners
		if (scrollBar != null)
		{
			EventDelegate.Add(scrollBar.onChange, OnScrollBar);
		}
		if (textLabel == null) { textLabel = GetComponentInChildren<UIChatLabel>(); }
		if (textLabel == null) return;
		// The label reads this same list, so paragraphs added later reach it without copying.
		textLabel.paragraphs = mParagraphs;
		textLabel.overflowMethod = UILabel.Overflow.ClampContent;
		// Default positioning is different for chat
		if (style == Style.Chat)
		{
			textLabel.pivot = UIWidget.Pivot.BottomLeft;
			scrollValue = 1f;
		}
		else
		{
			textLabel.pivot = UIWidget.Pivot.TopLeft;
			scrollValue = 0f;
		}
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate();
		
		// Dropping the cached sprite and setting the flag makes the next GetAtlasSprite resolve
		// the name again.
		if (mChanged || !mSpriteSet)
		{
			mSpriteSet = true;
			mSprite = null;
		}
		
		// Set on every update, so the widget asks OnFill for new geometry each time and the icons
		// follow deltaY.
		mChanged = true;

		if (isValid)
		{
			if (textLabel.width != mLastWidth || textLabel.height != mLastHeight)
			{
				mLastWidth = textLabel.width;
				mLastHeight = textLabel.height;
			}
		}
	}
	
	public void OnScroll (float val)
	{
		// Converts wheel steps to a fraction of scrollHeight: val times lineHeight over
		// scrollHeight. Example: val 1, lineHeight 22 and scrollHeight 6 lower scrollValue by
		// about 3.67 before clamping to 0.
		int sh = scrollHeight;

		if (sh != 0)
		{
			val *= lineHeight ;
			scrollValue = mScroll - val / sh;
		}
	}

	public void OnDrag (Vector2 delta)
	{
		float endHeight = 0f;
		// Content height is the last paragraph's end, and deltaY is kept between mHeight -
		// endHeight and 0. Example: mHeight 100 and endHeight 250 give -150 to 0; at -140 a drag
		// of -20 is cut to -10. Nothing moves while the content fits.
		if (mParagraphs.size>0) {
			var tem = mParagraphs [mParagraphs.size-1];
			endHeight = tem.endOffset.y;
		}
		if (endHeight> mHeight) {
			float delta_y = 0f;
			if (deltaY + delta.y > 0) {
				delta_y = -deltaY;
			} else if (deltaY + delta.y < mHeight - endHeight) {
				delta_y = mHeight - endHeight - deltaY;
			} else {
				delta_y = delta.y;
			}
			deltaY += delta_y;
		}
	}
	/// <summary>
	/// mScroll is written here whenever the scroll bar changes.
	/// </summary>
	void OnScrollBar () { mScroll = UIProgressBar.current.value; }

	
	
	public void Add (string userName,int user_id,string text) { Add(userName,user_id,text, true); }
	
	/// <summary>
	/// 聊天更新
	/// </summary>
	public void UpdateParagraph()
	{
		// With more than one paragraph, if the first starts at y 1 or more, every paragraph is
		// shifted up by that amount so the first starts at 0; a first start of 40 moves every
		// offset up by 40.
		if (mParagraphs.size>1) {
			var node = mParagraphs.buffer[0];
			if (node!=null) {
				var offset = node.startOffset.y;
				if (offset >=1) {
					for (int i=0; i<mParagraphs.size; i++) {
						var temp= mParagraphs [i];
						temp.Update (offset);
					}
				}
			}
		}
	}
	
//	处理添加表情
	protected void Add (string userName,int user_id,string text, bool updateVisible)
	{
		Paragraph paragraph = null;
		// Below paragraphHistory a new object is made; otherwise the oldest is cleared, taken off
		// the front and reused, and the label's scroll offset is reset.
		if (mParagraphs.size < paragraphHistory) {
			paragraph = new Paragraph ();
		} else {
			paragraph = mParagraphs [0];
			paragraph.Reset ();
			mParagraphs.RemoveAt (0);
			textLabel.mHorizontalScrollOffset = 0;
		}
		
		paragraph.line = 1;
		paragraph.text = text;
		paragraph.userName = userName;
		paragraph.user_id = user_id;

		textLabel.UpdateNGUIText ();
		MyGUIText.rectHeight = 1000000;
		
		
		// Layout continues from the end of the current last paragraph, read before the new one is
		// appended; a recycled paragraph was already removed, so it never starts from itself. With
		// no paragraphs it starts at (0,0).
		Vector2 nowVec = Vector2.zero;
		if (mParagraphs.size > 0) {
			var node = mParagraphs.buffer [mParagraphs.size - 1];
			if (node != null) {
				nowVec = node.endOffset;
			}
		}
		
		// The label's horizontal scroll mode selects a separate layout that takes neither spacing
		// nor icon scale.
		if (textLabel.mHorizontalScrollMode) {
			MyGUIText.WrapTextHorizontal (mAtlas, paragraph, nowVec);
		} else {
			MyGUIText.WrapText (mAtlas, paragraph, nowVec, spacing,iconScaleRate);
		}
		
		textLabel.MarkAsChanged ();
		
		mParagraphs.Add (paragraph);
		
		mChanged = true;
		
		// Called after appending, so the newest paragraph is shifted along with the rest.
		UpdateParagraph ();
	}
	
	public BetterList<Paragraph> getParaph()
	{
		return mParagraphs;
	}
	
	public void setParaphEmpty()
	{
		mParagraphs.Clear ();
		mParagraphs.size = 0;
		textLabel.mHorizontalScrollOffset = 0;
	}
	
	public Vector2 getTrueSize()
	{
		// Width is the widest single-line end, or the full width once any paragraph has line above
		// 1; height is the greatest end y. Single-line paragraphs ending at (80,24) and (120,48)
		// give (120,48).
		Vector2 len = Vector2.zero;
		for (int i= 0; i< mParagraphs.size; i ++) {
			var tem = mParagraphs.buffer [i];
			if (tem.line>1) {
				len.x = mWidth;	
			} else {
				if (len.x< tem.endOffset.x) {
					len.x = tem.endOffset.x;	
				}
			}
			if (len.y<tem.endOffset.y) {
				len.y= tem.endOffset.y;	
			}
		}
		return len;	
	}

    /// <summary>
    /// 点击特殊段落
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="heightOffset"></param>
    /// <returns></returns>
	public Paragraph getSelectedItem (Vector2 pos,float heightOffset)
	{
		float endHeight = 0f;
		if (mParagraphs.size>0) {
			var tem = mParagraphs.buffer [mParagraphs.size-1];
			endHeight = tem.endOffset.y;
		}
		
		// The scroll fraction of the content height gives the top row in view. Example: mScroll
		// 0.5 and endHeight 300 give top 150, so a paragraph from 160 to 190 spans heightOffset+10
		// to heightOffset+40.
		int top = Mathf.RoundToInt(mScroll * endHeight) ;
		
		if (top < 0) top = 0;
		
		pos = NGUIMath.ScreenToPixels(pos, transform);
		
		for (int i= 0; i< mParagraphs.size; i ++) {
			var tem = mParagraphs.buffer [i];
			float y = heightOffset - top + tem.startOffset.y ;
			float t = y+(tem.endOffset.y - tem.startOffset.y);
			// Bounds are exclusive and the first matching paragraph wins; null when the point lies
			// in none.
			if (pos.y > y  && pos.y < t) {
				return tem ;
			}
		}
		return null;
	}

	/// <summary>
	/// Fill the geometry's buffers.
	/// </summary>

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		if (isValid)
		{
			// In horizontal scroll mode only the first paragraph's icons are drawn. They are sized
			// to fontSize and start at the right edge, moving left as the label's scroll offset
			// grows.
			if (textLabel.mHorizontalScrollMode) {
				if (mParagraphs.size> 0) {
					var tem = mParagraphs.buffer[0];
					for (int t = 0, f = tem.icons.size; t < f; ++t)
					{
						var tm = tem.icons[t];
						DrawSprite(mainTexture, tm.sprite, (float)textLabel.fontSize, tm.offset.x+ mWidth-textLabel.mHorizontalScrollOffset, -tem.endOffset.y ,(float)textLabel.fontSize/tm.sprite.height, verts, uvs, cols);
					}
				}
				return;
			}
			
			float endHeight = 0f;
			if (mParagraphs.size>0) {
				var tem = mParagraphs.buffer [mParagraphs.size-1];
				endHeight = tem.endOffset.y;
			}
			// Top of the view in content pixels: content height plus the negative drag offset,
			// clamped at 0. Example: endHeight 250 and deltaY -150 give 100.
			int top = Mathf.RoundToInt(endHeight + deltaY) ;
			
			if (top < 0) top = 0;
			
			// The label gets the same top so its text scrolls with the icons; doUpdate runs only
			// when the value changes.
			if (textLabel.mHorizontalScrollOffset != (int)top) {
				textLabel.mHorizontalScrollOffset = (int)top;
				textLabel.doUpdate();
			}
			
			for (int i= 0; i< mParagraphs.size; i ++) {
				var tem = mParagraphs.buffer [i];
				// Visibility is decided per paragraph from its start: icons are drawn only if 0 <=
				// top - start < height. Top 100 and start 40 give 60, drawn when height exceeds
				// 60.
				float s = top-tem.startOffset.y;
				for (int t = 0, f = tem.icons.size; t < f; ++t)
				{
					var tm = tem.icons[t];
					var y = top- tm.offset.y;
					if (s<height && s >=0) {
						// Quad width and height are scaled by iconScaleRate; y is the icon's
						// distance below the top, negated.
						DrawSprite(mainTexture, tm.sprite, tm.sprite.height * iconScaleRate, tm.offset.x , -y,iconScaleRate, verts, uvs, cols);
					}
				}
			}
		}
	}
	
	
	private Vector4 drawingUVs (Rect mOuterUV)
	{
		// Swaps UV corners to mirror the quad per flip setting.
		switch (mFlip)
		{
		case Flip.Horizontally: return new Vector4(mOuterUV.xMax, mOuterUV.yMin, mOuterUV.xMin, mOuterUV.yMax);
		case Flip.Vertically:   return new Vector4(mOuterUV.xMin, mOuterUV.yMax, mOuterUV.xMax, mOuterUV.yMin);
		case Flip.Both:         return new Vector4(mOuterUV.xMax, mOuterUV.yMax, mOuterUV.xMin, mOuterUV.yMin);
		default:				return new Vector4(mOuterUV.xMin, mOuterUV.yMin, mOuterUV.xMax, mOuterUV.yMax);
		}
	}
	
	private Color32 drawingColor
	{
		get
		{
			var colF = color;
			// Uses the widget's final alpha, premultiplied when the atlas expects it.
			colF.a = finalAlpha;
			Color32 col = (premultipliedAlpha) ? NGUITools.ApplyPMA(colF) : colF;
			return col;
		}
	}
	
	private void DrawSprite (Texture tex, UISpriteData sprite,float height, float offsetX, float offsetY,float scale, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		if (sprite == null) return;
		// Quads starting right of the widget or ending left of x 0 are skipped.
		if (offsetX> mWidth || offsetX+sprite.width <0) { return; }
		float x = (float)sprite.x;
		float y = (float)sprite.y;
        float w = (float)sprite.width * scale;
		float h = (float)height;

		Rect outer = new Rect(x, y, w, h);
		var v = drawingDimensions(offsetX, offsetY,outer);
		// The vertex rect is scaled; dividing back by scale gives the sprite's own pixel size for
		// the UV rect. A 32x32 sprite at scale 0.5 makes a 16x16 quad that still samples the full
		// 32x32 region.
		outer.width /= scale;
		outer.height /= scale;
		outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
		Vector4 uv = drawingUVs(outer);
		Color32 col = drawingColor;
		
		// Corners go bottom-left, top-left, top-right, bottom-right, matching the UV order below,
		// with one colour per corner.
		verts.Add(new Vector3(v.x, v.y));
		verts.Add(new Vector3(v.x, v.w));
		verts.Add(new Vector3(v.z, v.w));
		verts.Add(new Vector3(v.z, v.y));
		
		uvs.Add(new Vector2(uv.x, uv.y));
		uvs.Add(new Vector2(uv.x, uv.w));
		uvs.Add(new Vector2(uv.z, uv.w));
		uvs.Add(new Vector2(uv.z, uv.y));
		
		cols.Add(col);
		cols.Add(col);
		cols.Add(col);
		cols.Add(col);
	}
}
