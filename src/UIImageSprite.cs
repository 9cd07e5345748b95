/*
 * Draws the whole material texture across the widget. The full 0 to 1 rectangle is used as both
 * outer and inner rect, so there is no border region, and nothing is drawn without a main texture.
 */
using UnityEngine;

public class UIImageSprite : UIBasicSprite
{
	[HideInInspector][SerializeField] private Material mMaterial;

	public override Material material	{ get { return mMaterial; }	}

	public bool isValid { get { return mMaterial != null; } }
	
	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Texture tex = mainTexture;
		if (tex == null) return;

		Rect outer = new Rect(0, 0, 1, 1);
		Rect inner = new Rect(0, 0, 1, 1);

		Fill(verts, uvs, cols, outer, inner);
	}
	

}
