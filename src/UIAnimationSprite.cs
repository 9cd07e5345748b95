/*
 * Plays a frame animation in an NGUI widget using atlas sprites named mSpriteName, an underscore
 * and a frame number. OnUpdate turns accumulated time into frame steps at mFps and flags the
 * widget as changed. OnFill then looks up the current frame's sprite, converts its outer rectangle
 * and its border-inset rectangle to texture coordinates, and fills geometry from them.
 */
using UnityEngine;

public class UIAnimationSprite : UIBasicSprite
{
	[HideInInspector][SerializeField] private UIAtlas mAtlas;	
	[SerializeField][HideInInspector] public string mSpriteName;
	[HideInInspector][SerializeField] private int mMaxFrame = 0;
	[HideInInspector][SerializeField] private int mFirstFrame = 0;
	[HideInInspector][SerializeField] private int mFps = 30;

	[SerializeField][HideInInspector] private float mEscapeTime = 0;
	private int mCurFrame =0;

	[System.NonSerialized] protected UISpriteData mSprite;
	public override Material material {get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; }}

	/// <summary>
	/// Atlas used by this sprite.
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
				// Changing the atlas drops the cached sprite and the name, because they belonged
				// to the old atlas.
				RemoveFromPanel();
				mAtlas = value;
				mSprite = null;
				mSpriteName = null;
			}
		}
	}

	public bool isValid { get { return mAtlas != null;} }

	protected override void Awake()
	{
		base.Awake();
		mCurFrame = mFirstFrame;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		mEscapeTime += Time.deltaTime;
		float frame = 1f / mFps;
		// The loop catches up several frames after a long delta. At mFps 30 a frame lasts about
		// 0.033 s, so 0.1 s of accumulated time advances three frames, and the count wraps from
		// mMaxFrame - 1 back to mFirstFrame.
		while(mEscapeTime > frame)
		{
			mEscapeTime -= frame;
			++mCurFrame;
			if(mCurFrame >= mMaxFrame)
				mCurFrame = mFirstFrame;
			mChanged = true;
		}
	}
	
	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Texture tex = mainTexture;
		if (tex == null) return;
		mSprite = atlas.GetSprite(mSpriteName + "_" + mCurFrame);
		// If no sprite exists for the current frame, no geometry is produced on this fill.
		if (mSprite == null)
			return;
		Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
		Rect inner = new Rect(mSprite.x + mSprite.borderLeft,
		                      mSprite.y + mSprite.borderTop,
		                      mSprite.width - mSprite.borderLeft - mSprite.borderRight,
		                      mSprite.height - mSprite.borderBottom - mSprite.borderTop);

		outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
		inner = NGUIMath.ConvertToTexCoords(inner, tex.width, tex.height);
		
		Fill(verts, uvs, cols, outer, inner);
	}
}
