/*
 * The text half of a UIChatList: a UILabel over the list's paragraphs (the list hands its BetterList
 * over in OnInit). Its text is the paragraphs' text without colour codes, one per line. In
 * horizontal mode (the horn banner) only the first paragraph shows; it scrolls across the label's
 * width and is dropped once it has passed, which tells UIScrollMessageView that the line is done.
 */
using UnityEngine;
using System.Text;

public class UIChatLabel : UILabel
{
	public BetterList<UIChatList.Paragraph> paragraphs;
	[System.NonSerialized] public int mHorizontalScrollOffset;
	[System.NonSerialized] public bool mHorizontalScrollMode;

	public float scrollSpeed = 120f;	// 横向滚动速度(像素/秒)

	float mScrollPos;

	/// <summary>
	/// Hands this label's settings to MyGUIText before a paragraph is laid out.
	/// </summary>
	public new void UpdateNGUIText()
	{
		base.UpdateNGUIText();
		MyGUIText.fontSize = fontSize;
		MyGUIText.rectWidth = width;
	}

	/// <summary>
	/// Rebuilds the text from the paragraphs.
	/// </summary>
	public void doUpdate()
	{
		if (paragraphs == null) return;
		StringBuilder sb = new StringBuilder();
		int count = mHorizontalScrollMode ? Mathf.Min(1, paragraphs.size) : paragraphs.size;
		for (int i = 0; i < count; i++)
		{
			if (i > 0) sb.Append('\n');
			sb.Append(MyGUIText.StripSymbols(paragraphs[i].text));
		}
		text = sb.ToString();
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (mHorizontalScrollMode && paragraphs != null && paragraphs.size > 0)
		{
			// UIChatList resets the offset when it recycles a paragraph
			if ((int)mScrollPos != mHorizontalScrollOffset) mScrollPos = mHorizontalScrollOffset;
			mScrollPos += scrollSpeed * Time.deltaTime;
			mHorizontalScrollOffset = (int)mScrollPos;
			if (mHorizontalScrollOffset > width + paragraphs[0].endOffset.x)
			{
				paragraphs.RemoveAt(0);
				mScrollPos = 0f;
				mHorizontalScrollOffset = 0;
			}
		}
		doUpdate();
	}
}
