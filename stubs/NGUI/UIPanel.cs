// Stand-in for NGUI: UIPanel, the holder of widgets with its alpha, depth and clipping settings (nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
	[HideInInspector][SerializeField] float mAlpha = 1f;
	[HideInInspector][SerializeField] int mDepth = 0;
	[HideInInspector][SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[HideInInspector][SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public int startingRenderQueue = 3000;
	public bool cullWhileDragging = true;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}
