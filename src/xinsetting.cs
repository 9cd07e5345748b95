/*
 * Settings panel that expands and collapses and picks one of three account sections. Start wires
 * the two buttons and shows ForSingle in single-player mode. Otherwise it shows Bounded when
 * AccountType is 1, or UnBound for any other type. bOpen makes the expand button work only while
 * collapsed and the collapse button only while expanded.
 */
using UnityEngine;

public class xinsetting : MonoBehaviour {

	public static xinsetting instance;
	public GameObject lb;
	public UISprite bg1;
	public UISprite bg2;
	public UIButton btn;
	public GameObject Downupsprite;
	public GameObject Updownsprite;
	public UIButton upbtn;
	
	public GameObject UnBound;
	public GameObject Bounded;
	public GameObject ForSingle;
	
	private int type = 1;
	
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		EventDelegate.Add(btn.onClick, new EventDelegate.Callback(BtnOnclick));
		EventDelegate.Add(upbtn.onClick, new EventDelegate.Callback(upBtnOnclick));

		if(GameMessageMgr.Instance.mIsSingleModel){
			ForSingle.SetActive(true);
			UnBound.SetActive(false);
			Bounded.SetActive(false);
		}else{
			if(PlayerMessage.Instance.AccountType == 1){
				UnBound.SetActive(false);
				Bounded.SetActive(true);
				ForSingle.SetActive(false);
			}else{
				UnBound.SetActive(true);
				Bounded.SetActive(false);
				ForSingle.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public bool bOpen;
	
	private void BtnOnclick()
	{
		if(!bOpen)
		{
			Downupsprite.SetActive(false);
			Updownsprite.SetActive(true);
			bOpen = true;
			// Expanded height is 544 with the extra content lb shown. Collapsing returns to 376
			// and hides lb.
			bg1.height = 544;
			lb.SetActive(true);
		}
	}
	
	
	private void upBtnOnclick()
	{
		if(bOpen)
		{
			Downupsprite.SetActive(true);
			Updownsprite.SetActive(false);
			lb.SetActive(false);
			bg1.height = 376;
			bOpen = false;
		}
	}
	

	//设置按钮状态  1：开  2：关
	public void SetType(int t){
		type = t;
	}


	/// <summary>
	/// Switches to the bound section. ForSingle is left unchanged.
	/// </summary>
	public void chang(){
		UnBound.SetActive(false);
		Bounded.SetActive(true);
	}

}
