// Stand-in for NGUI: UIRect, the base of widgets and panels (cached transform, alpha, the init/update hooks).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	GameObject mGo;
	Transform mTrans;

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

	protected virtual void OnEnable() { OnInit(); }

	protected virtual void OnInit() { }

	protected virtual void Update() { OnUpdate(); }

	protected virtual void OnUpdate() { }
}
