/*
 * Builds a scrolling column of chat bubbles as child GameObjects. Each message becomes one node
 * holding a bubble sprite, a head sprite, a time label, a UIChatLabel and a UIChatList for inline
 * icons. Add stacks each new node below the existing ones, using each node's recorded height plus
 * a 20-pixel gap, then SetBottom scrolls so the newest node sits at the bottom. OnDrag moves every
 * node together and keeps deltaY, the total shift, within the content overflow. Clear destroys the
 * nodes and resets the shift.
 */
using UnityEngine;

public class UIChatView : UIWidget {
	[HideInInspector][SerializeField]
	private Font mTrueTypeFont;
	
	[HideInInspector][SerializeField]
	private int mTimerFontSize = 16;
	/// <summary>
	/// Font size in pixels.
	/// </summary>
	[HideInInspector][SerializeField]
	private int mFontSize = 16;
	
	[HideInInspector][SerializeField]
	private UIFont mFont;
	
	[HideInInspector][SerializeField]
	private Material mMyMaterial = null;
	
	[SerializeField][HideInInspector]
	private Material mOtherMaterial;
	
	[SerializeField][HideInInspector]
	private float mImageWidth;

	[SerializeField][HideInInspector]
	private float mImageHeight;

	[SerializeField][HideInInspector]
	private int m_pContentHeightOffsetY = 60;

	[HideInInspector][SerializeField]
	private int m_pHeadIconOffsetY = 10;
	
	[SerializeField][HideInInspector]
	private UIAtlas mAtlas = null;
	
	[HideInInspector][SerializeField]
	private	UIAtlas mIconAtlas;
	
	
	public Material	MyMaterial		{ get { return mMyMaterial; }
		set { if (mMyMaterial != value) { mMyMaterial = value; MarkAsChanged(); } } }
	public Material	OtherMaterial		{ get { return mOtherMaterial; }
		set { if (mOtherMaterial != value) { mOtherMaterial = value; MarkAsChanged(); } } }
	
	/// <summary>
	/// A zero image size falls back to the widget's own width or height; both values are handed to
	/// each bubble sprite.
	/// </summary>
	public float			imageWidth { get { return (mImageWidth == 0f) ? mWidth : mImageWidth; }
		set { if (mImageWidth != value) { mImageWidth = value; MarkAsChanged(); } } }

	public float			imageHeight { get { return (mImageHeight == 0f) ? mHeight : mImageHeight; }
		set { if (mImageHeight != value) { mImageHeight = value; MarkAsChanged(); } } }

	public UIAtlas				atlas
	{
		get
		{
			return mAtlas;
		}
		set
		{
			if (mAtlas != value)
			{
				// Head sprites use atlas and icon lists use iconAtlas; each setter removes the
				// widget from its panel before swapping.
				RemoveFromPanel();
				mAtlas = value;
			}
		}
	}
	
	public UIAtlas			iconAtlas
	{
		get
		{
			return mIconAtlas;
		}
		set
		{
			if (mIconAtlas != value)
			{
				RemoveFromPanel();
				mIconAtlas = value;
			}
		}
	}

	/// <summary>
	/// Total upward shift applied to all nodes; 0 shows the first node, and the value grows as the
	/// view scrolls toward the newest.
	/// </summary>
	protected float deltaY = 0f;
	
	protected BetterList<NodeInfo> mNodeInfos = new BetterList<NodeInfo>();
	
	private void OnDrag(Vector2 delta)
	{
		// Content height sums each node's height plus 20, and deltaY stays between 0 and endHeight
		// - mHeight. Example: endHeight 900 and mHeight 600 allow 0 to 300; at 280 a drag of 50 is
		// cut to 20. Nothing moves while the content fits.
		float endHeight = 0;
		for (int i= 0; i<mNodeInfos.size; i++) {
			endHeight += mNodeInfos[i].size.y+20;
		}
		if (endHeight> mHeight) {
			float real = 0;
			if (deltaY +delta.y < 0) {
				real = -deltaY;
			} else if (deltaY + delta.y > endHeight-mHeight) {
				real = endHeight - mHeight - deltaY;
			} else {
				real = delta.y;
			}
			
			for (int i= 0; i<mNodeInfos.size; i++) {
				Vector3 vector = mNodeInfos[i].node.transform.localPosition;
				mNodeInfos[i].node.transform.localPosition = new Vector3(vector.x,vector.y+real,vector.z);
			}

			deltaY += real;
		}
	}

	void SetBottom()
	{
		float endHeight = 0;
		for (int i= 0; i<mNodeInfos.size; i++) {
			endHeight += mNodeInfos[i].size.y+20;
		}
		if (endHeight> mHeight) {
			// Moves everything so deltaY reaches endHeight - mHeight, the bottom of the content.
			// Example: endHeight 900, mHeight 600 and deltaY 100 give a shift of 200.
			float real = endHeight - mHeight - deltaY;
			for (int i= 0; i<mNodeInfos.size; i++) {
				Vector3 vector = mNodeInfos[i].node.transform.localPosition;
				mNodeInfos[i].node.transform.localPosition = new Vector3(vector.x,vector.y+real,vector.z);
			}
			
			deltaY += real ;
		}
	}

	public void Clear()
	{
		for (int i=0; i<mNodeInfos.size; i++) {
			ExClass.DestroyAndClearProperty(mNodeInfos[i].node);
		}
		mNodeInfos.Clear ();
		// Resetting the shift lets the next Add place its node from the top again.
		deltaY = 0f;
	}

	public class NodeInfo
	{
		public GameObject			node;
		/// <summary>
		/// size.y is the height that Add and the scroll methods stack by.
		/// </summary>
		public Vector2				size;
	}
	
	private NodeInfo AddNode(int type, string timeString, string headName, string userName, int user_id, string text, Vector3 pos)
	{
		GameObject node = new GameObject();
		node.name = "node";
		node.transform.parent = transform;
		node.transform.localPosition = pos;
		node.transform.localRotation = Quaternion.identity;
		node.transform.localScale = Vector3.one;
		// Text and icon layout width is the view width less 160.
		int txtWidth = mWidth - 160;

		//添加气泡
		GameObject chatObj = new GameObject();
		chatObj.name = "chat";
		UIFrameSprite chatSprite = chatObj.AddComponent<UIFrameSprite>();
		// Type 1 selects OtherMaterial and right-hand placement; any other type uses MyMaterial
		// and the left side.
		if (type == 1) {
			chatSprite.material = OtherMaterial;
		} else {
			chatSprite.material = MyMaterial;
		}
		chatSprite.imageWidth = imageWidth;
		chatSprite.imageHeight = imageHeight;
		chatSprite.depth = depth;
		chatObj.transform.parent = node.transform;
		// pivotOffset scaled by the widget size moves child origins from the pivot to the widget's
		// bottom-left corner.
		Vector2 offset = pivotOffset;
		chatObj.transform.localRotation = Quaternion.identity;
		chatObj.transform.localScale = Vector3.one;

		//添加头像
		GameObject headSpriteObj = new GameObject();
		headSpriteObj.name = "head";
		UISprite headSprite = headSpriteObj.AddComponent<UISprite>();
		headSprite.atlas = atlas;
		headSprite.SetDimensions(100, 100);
		headSprite.depth = depth;
		headSprite.spriteName = headName;
		headSpriteObj.transform.parent = node.transform;
		if (type == 1) {
			headSpriteObj.transform.localPosition = new Vector3(-m_pHeadIconOffsetY - offset.x * mWidth + mWidth - 50, -80 - offset.y * mHeight, 0);
		} else {
			headSpriteObj.transform.localPosition = new Vector3(m_pHeadIconOffsetY - offset.x * mWidth + 50, -80 - offset.y * mHeight, 0);
		}
		headSpriteObj.transform.localRotation = Quaternion.identity;
		headSpriteObj.transform.localScale = Vector3.one;

		//添加时间
		GameObject timerObj = new GameObject();
		timerObj.name = "time";
		UILabel timerLabel = timerObj.AddComponent<UILabel>();
		timerLabel.bitmapFont = mFont;
		timerLabel.trueTypeFont = mTrueTypeFont;
		timerLabel.fontSize = (int)mTimerFontSize;
		timerLabel.text = timeString;
		timerLabel.depth = depth;
		timerLabel.color = color;
		timerLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		timerObj.transform.parent = node.transform;
		timerObj.transform.localPosition = new Vector3(0,-mTimerFontSize/2 - offset.y * mHeight, 0);
		timerObj.transform.localRotation = Quaternion.identity;
		timerObj.transform.localScale = Vector3.one;
		
		//添加聊天文字
		GameObject textObj = new GameObject();
		textObj.name = "text";
		UIChatLabel textLabel = textObj.AddComponent<UIChatLabel>();
		textLabel.SetDimensions(txtWidth, 68);
		textLabel.depth = depth + 1;
		textLabel.bitmapFont = mFont;
		textLabel.trueTypeFont = mTrueTypeFont;
		textLabel.fontSize = mFontSize;
		textObj.transform.parent = node.transform;
		textObj.transform.localRotation = Quaternion.identity;
		textObj.transform.localScale = Vector3.one;
		
		//添加表情图标
		GameObject iconObj = new GameObject();
		iconObj.name = "icon";
		UIChatList chatList = iconObj.AddComponent<UIChatList>();
		chatList.SetDimensions(txtWidth, 68);
		chatList.depth = depth + 2;
		// The label must be assigned before Add, which dereferences it to lay out the text.
		chatList.textLabel = textLabel;
		chatList.style = UIChatList.Style.Chat;
		chatList.pivot = UIWidget.Pivot.Bottom;
		chatList.scrollValue = 1f;
		chatList.atlas = iconAtlas;
		chatList.Add(userName,user_id, text);
		iconObj.transform.parent = node.transform;
		iconObj.transform.localRotation = Quaternion.identity;
		iconObj.transform.localScale = Vector3.one;
		
		//刷新宽自适应子的高
		var nSize = chatList.getTrueSize();

		// The measured content plus 40 pixels becomes the bubble; label and icon list keep
		// txtWidth but take the new height. Content of 200x48 makes a 240x88 bubble.
		int nNewWidth = (int)nSize.x + 40;
		int nNewHeight = (int)nSize.y + 40;
		chatList.SetDimensions(txtWidth, nNewHeight);
		textLabel.SetDimensions(txtWidth, nNewHeight);
		chatSprite.SetDimensions(nNewWidth, nNewHeight);
		if (type == 1) {
			// Type 1 right-aligns the bubble by subtracting its width from mWidth; text and icon
			// list share an x, and both are lowered by the content height nSize.y.
			textObj.transform.localPosition = new Vector3(mWidth - nNewWidth - 120+10 - offset.x * mWidth + txtWidth/2, m_pContentHeightOffsetY- 30 - 80 +10  + nNewHeight/2-34 - offset.y * mHeight - nSize.y, 0);
			iconObj.transform.localPosition = new Vector3(mWidth - nNewWidth - 120+10 - offset.x * mWidth + txtWidth/2, m_pContentHeightOffsetY- 30 - 80 +10 -34 - offset.y * mHeight - nSize.y, 0);
			chatObj.transform.localPosition = new Vector3(mWidth - nNewWidth - 120 - offset.x * mWidth + nNewWidth/2, m_pContentHeightOffsetY- 30 - 80  - offset.y * mHeight - nNewHeight/2, 0);
		} else {
			textObj.transform.localPosition = new Vector3(130 - offset.x * mWidth + txtWidth/2, m_pContentHeightOffsetY- 30 - 80 +10 + nNewHeight/2-34 - offset.y * mHeight - nSize.y, 0);
			iconObj.transform.localPosition = new Vector3(130 - offset.x * mWidth +  txtWidth/2, m_pContentHeightOffsetY- 30 - 80 +10 -34 - offset.y * mHeight - nSize.y, 0);
			chatObj.transform.localPosition = new Vector3(120 - offset.x * mWidth + nNewWidth/2, m_pContentHeightOffsetY- 30 - 80 - offset.y * mHeight -nNewHeight/2, 0);
		}

		NodeInfo tempInfo = new NodeInfo ();
		tempInfo.node = node;
		// Recorded height is 110 plus the bubble height; this value plus a 20-pixel gap per node
		// drives Add, OnDrag and SetBottom.
		tempInfo.size = new Vector2 (mWidth, 110 + nNewHeight);
		mNodeInfos.Add (tempInfo);
		return tempInfo;
	}
	public void Add(int type, string timeString, string headName, string userName, int user_id, string text)
	{
		// The next slot lies below all nodes, offset by the current scroll. Two nodes of height
		// 200 sum to 440, so with deltaY 0 and mHeight 600 the node goes at y 160; SetBottom then
		// scrolls once the stack exceeds the view.
		float endHeight = 0;
		for (int i= 0; i < mNodeInfos.size; i++) {
			endHeight += mNodeInfos[i].size.y+20;
		}
		endHeight -= deltaY;
		AddNode (type, timeString, headName, userName, user_id, text, new Vector3 (0, mHeight - endHeight, 0));
		SetBottom ();
	}

	protected override void OnInit ()
	{
	}
}
