// Stand-in for NGUI: UIRect, the base of widgets and panels (cached transform, alpha, the init/update hooks).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.NonSerialized] GameObject mGo;
	[System.NonSerialized] Transform mTrans;

	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public abstract float alpha { get; set; }

	// The nearest UIRect above this one.
	public UIRect parent { get { return NGUITools.FindInParents<UIRect>(cachedTransform.parent); } }

	protected virtual void Awake()
	{
		mGo = gameObject;
		mTrans = transform;
	}

	[System.NonSerialized] bool mStarted;

	// as NGUI: the first init runs at Start, later ones at OnEnable
	protected virtual void OnEnable() { if (mStarted) OnInit(); }

	protected virtual void Start() { mStarted = true; OnInit(); }

	protected virtual void OnInit() { }

	protected virtual void Update() { OnUpdate(); }

	protected virtual void OnUpdate() { }
}
