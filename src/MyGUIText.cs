/*
 * Lays out one UIChatList paragraph the way NGUIText lays out a label: NGUI colour codes ([rrggbb],
 * [-]) and inline icons ({spriteName} found in the atlas) split the text into TextInfo and IconInfo
 * pieces, at offsets measured down from the top of the list. UIChatLabel.UpdateNGUIText sets the
 * font size and width first. There are no glyph metrics here: a character is half the font size
 * wide (ASCII) or the full size (others).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public static class MyGUIText
{
	public static int fontSize = 16;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;

	/// <summary>
	/// 换行排版: wraps at rectWidth, below the previous paragraph (start is where that one ended).
	/// </summary>
	public static void WrapText(UIAtlas atlas, UIChatList.Paragraph paragraph, Vector2 start, int spacing, float iconScale)
	{
		float top = (start.y > 0f) ? start.y + spacing : 0f;
		Layout(atlas, paragraph, top, spacing, iconScale, rectWidth);
	}

	/// <summary>
	/// 单行排版: one line with no wrapping, icons sized to the font (the scrolling banner).
	/// </summary>
	public static void WrapTextHorizontal(UIAtlas atlas, UIChatList.Paragraph paragraph, Vector2 start)
	{
		Layout(atlas, paragraph, 0f, 0, 0f, float.MaxValue);
	}

	/// <summary>
	/// The text without its colour codes (icons stay as {name}).
	/// </summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return string.Empty;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			Color c;
			int skip = ParseSymbol(text, i, out c);
			if (skip > 0)
			{
				i += skip - 1;
				continue;
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	// iconScale 0 fits each icon to the font height.
	static void Layout(UIAtlas atlas, UIChatList.Paragraph p, float top, int spacing, float iconScale, float maxWidth)
	{
		string text = p.text ?? string.Empty;
		StringBuilder run = new StringBuilder();
		Stack<Color> colors = new Stack<Color>();
		Color color = Color.white;
		float x = 0f, runX = 0f;
		float lineTop = top;
		float lineHeight = fontSize;
		int lines = 1;

		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];

			Color code;
			int skip = ParseSymbol(text, i, out code);
			if (skip > 0)
			{
				Flush(p, run, runX, lineTop, color);
				if (skip == 3)
				{
					color = (colors.Count > 0) ? colors.Pop() : Color.white;
				}
				else
				{
					colors.Push(color);
					color = code;
				}
				i += skip - 1;
				continue;
			}

			if (ch == '{' && atlas != null)
			{
				int close = text.IndexOf('}', i + 1);
				UISpriteData sprite = (close > i + 1) ? atlas.GetSprite(text.Substring(i + 1, close - i - 1)) : null;
				if (sprite != null)
				{
					Flush(p, run, runX, lineTop, color);
					float scale = (iconScale > 0f) ? iconScale : ((sprite.height > 0) ? (float)fontSize / sprite.height : 1f);
					float w = sprite.width * scale;
					if (x > 0f && x + w > maxWidth)
					{
						NewLine(ref x, ref lineTop, ref lineHeight, ref lines, spacing);
					}
					p.AddIconInfo(sprite, new Vector2(x, lineTop));
					x += w;
					lineHeight = Mathf.Max(lineHeight, sprite.height * scale);
					i = close;
					continue;
				}
			}

			if (ch == '\n')
			{
				Flush(p, run, runX, lineTop, color);
				NewLine(ref x, ref lineTop, ref lineHeight, ref lines, spacing);
				continue;
			}

			float cw = (ch < 128) ? fontSize * 0.5f : fontSize;
			if (x > 0f && x + cw > maxWidth)
			{
				Flush(p, run, runX, lineTop, color);
				NewLine(ref x, ref lineTop, ref lineHeight, ref lines, spacing);
			}
			if (run.Length == 0) runX = x;
			run.Append(ch);
			x += cw;

			// rectHeight bounds the paragraph
			if (lineTop + lineHeight - top > rectHeight) break;
		}
		Flush(p, run, runX, lineTop, color);

		p.startOffset = new Vector2(0f, top);
		p.endOffset = new Vector2(x, lineTop + lineHeight);
		p.line = lines;
	}

	static void NewLine(ref float x, ref float lineTop, ref float lineHeight, ref int lines, int spacing)
	{
		lineTop += lineHeight + spacing;
		lineHeight = fontSize;
		x = 0f;
		lines++;
	}

	static void Flush(UIChatList.Paragraph p, StringBuilder run, float runX, float lineTop, Color color)
	{
		if (run.Length == 0) return;
		p.AddTextInfo(run.ToString(), new Vector2(runX, lineTop), color);
		run.Length = 0;
	}

	// Length of a colour code at i ([rrggbb] is 8, [-] is 3), or 0.
	static int ParseSymbol(string text, int i, out Color color)
	{
		color = Color.white;
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 < text.Length && text[i + 7] == ']')
		{
			int rgb;
			if (int.TryParse(text.Substring(i + 1, 6), System.Globalization.NumberStyles.HexNumber, null, out rgb))
			{
				color = new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
				return 8;
			}
		}
		return 0;
	}
}
