/*
 * Runs the loading screen, showing a simulated progress count until loading finishes and then
 * moving on. The static flags IsGoPVE and IsGoPVP, read in OnEnable, choose the PVE look, the PVP
 * look, or the older slider page for any other case. Update calls MakeProgress every frame, which
 * raises the number in random bursts up to 98. After that, it either finishes the bar through
 * ChangeToDating once LoadSuccesFul has set mIsOver, or starts a run or a match by mode flag, or
 * shows the ImportantUpdate page after 3 s. The devmodel buttons set a server address or send a
 * login by hand.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using MyNet;

public class ZhuceRootNode : MonoBehaviour {
	// 组件定义
	private Transform mLoading;
	private Transform mImportantUpdate;
	private Transform mCommonUpdate;
	
	private Transform mSlider; 
	private Transform mSliderSprite; 
	private Transform mTipsLabel; 
	private Transform mSliderText;

	private GameObject mDevModel;
	private GameObject mInPut;
	private GameObject mButt_1;
	private GameObject mButt_2;


	public GameObject _bgOld;
	public GameObject _bgPvpAndPve;
	public GameObject _tipPvp;
	public GameObject _tipPve;
	public GameObject _loadingPoint;
	public GameObject _loadingLable;
	public GameObject _loadAni;

	private UISprite _loadAniSprite;

	private int _loadingProgress;

	public enum ZhucePage {
		Loading, 
		ImportantUpdate, 
		CommonUpdate,
	}

	// 显示已经执行
	private bool mIsOver;
	
	/// <summary>
	/// True when no target is being climbed toward; MakeProgress clears it after picking nextvalue
	/// and sets it again on reaching it.
	/// </summary>
	private bool mIsComplete = true;
	
	private int nextvalue;
	
	private System.Random random = new System.Random();
	
	/// <summary>
	/// Index order must match ZhucePage (Loading 0, ImportantUpdate 1, CommonUpdate 2), as Start
	/// fills it.
	/// </summary>
	private List<Transform> pageList = new List<Transform>();

	private static ZhuceRootNode sInstance = null;

	public static bool IsGoPVE;
	public static bool IsGoPVP;

	void Awake() 
	{
		// 组件查找
		mLoading = transform.FindChild("Loading");
		mImportantUpdate = transform.FindChild("ImportantUpdate");
		mCommonUpdate = transform.FindChild("CommonUpdate");
		
		mSlider = mLoading.FindChild("Slider");
		mSliderSprite = mLoading.FindChild("Sprite");
		mTipsLabel = mLoading.FindChild("TipsLabel");
		mSliderText = mLoading.FindChild("Text");

		mDevModel = transform.FindChild("devmodel").gameObject;
		mInPut = mDevModel.transform.FindChild("InputBox").gameObject;
		mButt_1 = mDevModel.transform.FindChild("butt_1").gameObject;
		mButt_2 = mDevModel.transform.FindChild("butt_2").gameObject;

		sInstance = this;
		
		mSliderText.GetComponent<UILabel>().text = "0%";

		UIEventListener.Get(mButt_1).onClick = Butt_1;
		UIEventListener.Get(mButt_2).onClick = Butt_2;
	}

	// Use this for initialization
	void Start () 
	{
		// 插入场景列表
		pageList = new List<Transform> { mLoading, mImportantUpdate, mCommonUpdate };

		_loadingProgress = 0;
		if (IsGoPVE) return; // a run's loading (OnEnable: initPVEMode): the player stays as they are, online or not
		// Any other entry resets to a fresh main player, role model and single-player messaging.
		Role.curRoleIndex = 0;
		Player.MainPlayer = new Player(1,-1,-1);
		Role.SetModelData(1,41007,41008,41009,1);
		Ride.curRideID = -1;
		GameMessageMgr.Instance.mIsSingleModel = true;
		
		// 停止演化
		if (ScenePath.Instance.IsPlaying)
		{
			// A scene still playing is stopped and the quit handling runs before SingleDating
			// opens.
			CameraPosition.Instance.isReverseCamera = false;
			ScenePath.Instance.StopPlaying();
			Helper.OnQuitGame();
		}

		UIMgr.Instance.ChangeUI (UIMgr.UIType.SingleDating);
	
		SoundManager.instance.changeBGM ("Audio/Music_Menu");
	}
	
	void OnEnable()
	{
		mIsOver = false; // until the player's data has loaded (LoadSuccesFul)
		
		// OnEnable runs on each showing, so the slider, percentage and random tip are reset for
		// every load.
		mSlider.GetComponent<UISlider>().value = 0;
		
		int listcount =JsonReadClass.Instance.mTipsList.Count;
		if (listcount > 0) {
			// Next's upper bound is exclusive, so any tip in the list can be picked; with an empty
			// list the label keeps its text.
			int tipnum = random.Next(0,listcount);
			mTipsLabel.GetComponent<UILabel>().text = JsonReadClass.Instance.mTipsList[tipnum].Tips;
		}
		
		_loadingProgress = 0;
		mSliderText.GetComponent<UILabel>().text = "0%";

		if (IsGoPVE) {
						initPVEMode ();
				} else if (IsGoPVP) {
						initPVPMode ();
				
				} else {
						initOtherMode ();
				}
	}
	
	public void ShowScene(ZhucePage page, bool hideother = false) 
	{
		// With hideother false, every page is hidden first so only the chosen one stays; with
		// true, the other pages stay as they are.
		if(!hideother) {
			foreach (Transform scene in pageList) {
				scene.gameObject.SetActive(false);
			}
		}
		pageList[(int)page].gameObject.SetActive(true);
	}
	
	// 场景隐藏,方法提供非重置隐藏
	public void HideScene(ZhucePage page) 
	{
		if (pageList[(int)page].gameObject.activeSelf) {
			pageList[(int)page].gameObject.SetActive(false);
		}
	}

	public static ZhuceRootNode Instance
	{
		get
		{
			return sInstance;
		}
	}
	
	public IEnumerator ChangeToDating() 
	{
		HideScene(ZhucePage.ImportantUpdate);
		
		mSlider.GetComponent<UISlider>().value = 1f;
		mSliderText.GetComponent<UILabel>().text = "100%";
		
		yield return new WaitForSeconds(0.1f);
	
		SoundManager.instance.changeBGM("Audio/Music_Menu");
	}
	
	public void LoadSuccesFul()
	{
		mIsOver = true;
		// the result page and the AI challenge list live from here to the next login, hidden between visits (UIMgr's scene
		// cache): the result comes up once a run, and the list's ChallengeController hears the result's report answered
		foreach (UIMgr.UIType kept in new[] { UIMgr.UIType.JieSuan, UIMgr.UIType.AIChallenge_UI })
		{
			UIMgr.Instance.DestroySceneCache(kept);
			UIMgr.Instance.RegisterSceneCache(kept);
		}
		UIMgr.Instance.GotoDatingLoading(); // the result page's controller, read when a run ends
		UIMgr.Instance.Sign(); // the activity centre, sign-in and notice on the first entry to the lobby
		if (!NewComerGuide.Instance.IsStartGuide(NewComerGuide.GuideState.Story))   // a new player goes through the guide first
			UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
	}
	
	private void MakeProgress()
	{
		// From 98 on, the else branch below runs on every frame instead.
		if(_loadingProgress < 98)
		{
			if(mIsComplete)
			{
				// Next(1,8) yields 1 to 7, so an idle counter starts a new burst with odds of 1 in
				// 7 per frame.
				int randommax = random.Next(1,8);

				if(randommax == 3)
				{
					// 下一个生成值
					int max = 1;
					
					// The bands make the counter pause near 28, 53 and 83: from 30, max is 54 and
					// the target falls between 30 and 53.
					if(_loadingProgress < 28)
					{
						max = 29;
					}
					else if(_loadingProgress < 53)
					{
						max = 54;
					}
					else if(_loadingProgress < 83)
					{
						max = 84;
					}
					else
					{
						max = 99;
					}
					nextvalue = random.Next(_loadingProgress,max);
					mIsComplete = false;
				}
			}
			if(!mIsComplete)
			{
				if(_loadingProgress < nextvalue)
				{
					if(IsGoPVP)
					{
						// PVP climbs 5 per frame and can pass the target by up to 4; other modes
						// climb 1.
						_loadingProgress+=5;
					}
					else
					{
						_loadingProgress+=1;
					}
					if(IsGoPVP || IsGoPVE)
					{
						string poston;
						// The dot suffix cycles with the value: 6 gives three dots, 4 gives two, 5
						// gives one.
						if(_loadingProgress%3 == 0)
						{
							poston = "...";
						}
						else if(_loadingProgress%2 == 0)
						{
							poston = "..";
						}
						else
						{
							poston = ".";
						}
						_loadingPoint.GetComponent<UILabel>().text = _loadingProgress.ToString() + "%" + poston;
					
						string tid;
						// The walking frame is the value mod 17, padded to two digits: 20 gives
						// zoulu_03, 33 gives zoulu_16.
						if(_loadingProgress%17<10)
						{
							tid = "0"+(_loadingProgress%17).ToString();
						}
						else 
						{
							tid = (_loadingProgress%17).ToString();
						}
					
						_loadAniSprite.spriteName = "zoulu_"+tid;
					
					}
					else
					{
						
						
						mSlider.GetComponent<UISlider>().value = _loadingProgress/100.0f;
						mSliderText.GetComponent<UILabel>().text = _loadingProgress.ToString()+"%";
						// The sprite moves 5 units per percent from -255, so at 50 it sits at x =
						// -5.
						mSliderSprite.transform.localPosition = 
							new Vector3(-255 + 5*_loadingProgress,-343,0);
					}
				}
				else {
					mIsComplete = true;
				}
			}
		}
		else{
			// An open newcomer lobby takes over: the guide starts, the loading UI hides, and the
			// checks below are skipped this frame.
			if (NewComerDatingRootNode.Instance != null && NewComerDatingRootNode.Instance.isopen)
			{
				UIMgr.Instance.ShowUI(UIMgr.UIType.NewComer);
				NewComerGuideRootNode.Instance.StartGameGuide(null);
				
				SoundManager.instance.changeBGM("Audio/Music_Scene_PVE");
				UIMgr.Instance.HideUI(UIMgr.UIType.ZhuCe);
				
				return;
			}
			
			if(mIsOver)
			{
				// Coroutines here are started and stopped by name, which Unity's
				// StopCoroutine(string) needs in order to find them.
				StopCoroutine("DelayToShowLoadfailure");
				StartCoroutine("ChangeToDating");
	
				SoundManager.instance.changeBGM("Audio/Music_Menu");
			}
			else 
			{
				// _isStartGoPVE keeps StartPVE from being started again on each frame while it is
				// pending; StartPVE clears it.
				if(IsGoPVE && !_isStartGoPVE)
				{
					_isStartGoPVE = true;
					StartCoroutine("StartPVE");
				
					SoundManager.instance.changeBGM ("Audio/Music_Menu");
				}
				else if(IsGoPVP)
				{
							// StartPVP clears IsGoPVP before its first yield, so later frames skip
							// this branch.
							StopCoroutine("StartPVP");
							StartCoroutine("StartPVP");
							SoundManager.instance.changeBGM ("Audio/Music_Hall");
				}
				//显示断线重连了,加载地图就断啦
				else if (MapCreator.Instance.IsLoadAllRoad)
				{
					StartCoroutine("DelayToShowLoadfailure");
				}
			}
		}
	}
	
	IEnumerator DelayToShowLoadfailure()
	{
		yield return new WaitForSeconds(3);
		// Passing true leaves the other pages as they are and shows the ImportantUpdate page over
		// them.
		ShowScene(ZhucePage.ImportantUpdate, true);
	}


	void Update (){
		MakeProgress();
	}



	//开发用逻辑

	private void Butt_1( GameObject o)
	{
		string ip = mInPut.GetComponent<UIInput>().value;
		// An empty input is ignored; otherwise the entered address replaces CheckEnv's and the
		// connection is rebuilt.
		if(ip.Length > 0){
			CheckEnv.Instance.ipAddr = ip;
			MyNet.SocketClient.Instance.Disconnect();
			CheckEnv.Instance.StartGameNet();
		}
	}
		
	private void Butt_2( GameObject o)
	{
		string name = mInPut.GetComponent<UIInput>().value;
		string newname = null;
		// Sends a login with the input text as the name and a null new name.
		MyNet.SocketClient.Instance.GetGameSender().Login (ref name, ref newname);
	}



	void initPVEMode()
	{
		mLoading.gameObject.SetActive (false);
		_bgOld.SetActive (false);
		_tipPvp.SetActive (false);
		_tipPve.SetActive (true);

		_bgPvpAndPve.SetActive (true);
		_loadingPoint.SetActive (true);
		_loadingLable.SetActive (true);
		_loadAni.SetActive (true); 

		// The sprite is cached here because MakeProgress animates it in PVE and PVP modes;
		// initOtherMode does not set it, and that mode never reads it.
		_loadAniSprite = _loadAni.GetComponent<UISprite> ();

	}

	void initPVPMode()
	{
		mLoading.gameObject.SetActive (false);
		_bgOld.SetActive (false);
		_tipPvp.SetActive (true);
		_tipPve.SetActive (false);
		_bgPvpAndPve.SetActive (true);
		_loadingPoint.SetActive (true);
		_loadingLable.SetActive (true);
		_loadAni.SetActive (true); 
		_loadAniSprite = _loadAni.GetComponent<UISprite> ();
	}

	void initOtherMode()
	{
		mLoading.gameObject.SetActive (true);
		_bgOld.SetActive (true);
		_tipPvp.SetActive (false);
		_tipPve.SetActive (false);
		_bgPvpAndPve.SetActive (false);
		_loadingPoint.SetActive (false);
		_loadingLable.SetActive (false);
		_loadAni.SetActive (false);

	}

	private bool _isStartGoPVP;

	public IEnumerator StartPVE()
	{
		_isStartGoPVE = false;
		ButtonM.Instance.mainset.SetActive(true); // the run's HUD, as the canvas start shows it
		Helper.OnStartGame();
		UIMgr.Instance.HideUI(UIMgr.UIType.ZhuCe); // the loading is over, as for the guide's run
		yield break;
    }

	public IEnumerator StartPVP()
	{
		// Cleared at once so MakeProgress stops restarting this coroutine; the game type is
		// switched after 0.1 s.
		IsGoPVP = false;
		yield return new WaitForSeconds(0.1f);
		MainPlayerController.Instance.m_GameType = GAMETYPE.ITEM_MODE;

        UIMgr.Instance.AfterZhuceInPvp();
		yield break;
	 }

	private bool _isStartGoPVE;

}
