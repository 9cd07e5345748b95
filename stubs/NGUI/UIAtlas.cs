// Stand-in for NGUI: UIAtlas, a material with a list of named sprite rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[HideInInspector][SerializeField] Material mMaterial;
	[HideInInspector][SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[HideInInspector][SerializeField] float mPixelSize = 1f;
	[HideInInspector][SerializeField] bool mPremultipliedAlpha = false;

	public Material spriteMaterial { get { return mMaterial; } }
	public List<UISpriteData> spriteList { get { return mSprites; } }
	public float pixelSize { get { return mPixelSize; } }
	public bool premultipliedAlpha { get { return mPremultipliedAlpha; } }

	// The sprite of that name, or null when the atlas has none.
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites)
			if (s != null && s.name == name) return s;
		return null;
	}
}
