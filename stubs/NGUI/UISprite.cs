// Stand-in for NGUI: UISprite, a widget showing a named sprite of an atlas (the name is kept and read back).
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[HideInInspector][SerializeField] UIAtlas mAtlas;
	[HideInInspector][SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; mChanged = true; } } }

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	public override Material material { get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; } }
}
