/*
 * Central game-flow hub: a scene singleton, Instance, set in Awake, whose static methods start,
 * pause, resume, restart, quit and end runs and handle player death and revival. Each step updates
 * shared static state such as mIsPlayerDie, the saved time scale and the revive count. It also
 * calls other singletons and usually broadcasts a same-named message to every active GameObject
 * via SendMessageToAllGameObject. Awake also preloads six scene prefabs hidden, one per frame. The
 * rest are small helpers for encoding, layers and NGUI atlases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MyNet;

public	class Helper : MonoBehaviour {
    #region 外部属性
    public bool isPvEnow = false; //控制平台代码的开关,以前的代码不用管,这个方法只在正常跑酷中起效
    #endregion

    #region 内部属性
    public    GameObject UI;
    /// <summary>
    /// Static, so it is shared across Helper instances; set by OnPlayerDie and cleared on start,
    /// restart and revival.
    /// </summary>
    static	 bool  mIsPlayerDie;			//人物是否死了
	/// <summary>
	/// Time scale saved by SetTimeScaleZero for RecoverTimeScale.
	/// </summary>
	static float  mTimeScale;
	
    public bool mIsFallDownDie;             //是否掉落而死亡

    public float mPlayerRunTime = 0f;     // 在BossFight状态下需要改变的时间尺度
    public	bool  m_pNeedPauseRumTime = false;
	public 	bool  m_bNeedPauseRumTime = true;

    public float mBossFightRunTime = 0f;  // BossFight的驻场时间

	public static Helper Instance = null;

	//暂停游戏使用
	public	bool    _isPause 		= false;
	public	bool    _isDoubleCoin 	= false;

    //别人的家
    public GameObject R1003;
    public GameObject R4001_1;
    public GameObject R4001_2;
    public GameObject R2003;
    public GameObject R2001_1;
    public GameObject R2001_2;

    public static bool allInStart;
    public List<GameObject> RoleList = new List<GameObject>();

    public static bool IsPlayerDie
    {
        get { return Helper.mIsPlayerDie; }
    }

    /// <summary>
    /// Each yield spreads one prefab load over its own frame. After the last load, the path is
    /// reset to normal, the player's speedRatio zeroed, isPvEnow cleared and all map scenes
    /// destroyed.
    /// </summary>
    IEnumerator tt()
    {
        R1003 = Instantiate(Resources.Load("Prefabs/scenes/0/1003")) as GameObject;
        R1003.SetActive(false);
        yield return null;
        R4001_1 = Instantiate(Resources.Load("Prefabs/scenes/0/4001_1")) as GameObject;
        R4001_1.SetActive(false);
        yield return null;
        R4001_2 = Instantiate(Resources.Load("Prefabs/scenes/0/4001_2")) as GameObject;
        R4001_2.SetActive(false);
        yield return null;
        R2003 = Instantiate(Resources.Load("Prefabs/scenes/0/2003")) as GameObject;
        R2003.SetActive(false);
        yield return null;
        R2001_1 = Instantiate(Resources.Load("Prefabs/scenes/0/2001_1")) as GameObject;
        R2001_1.SetActive(false);
        yield return null;
        R2001_2 = Instantiate(Resources.Load("Prefabs/scenes/0/2001_2")) as GameObject;
        R2001_2.SetActive(false);
        yield return null;
        ScenePath.Instance.Reset(MAP_STATE.MAP_STATE_NORMAL);
        MainPlayerController.Instance.speedRatio = 0;
        Helper.Instance.isPvEnow = false;
     
        MapCreator.Instance.DestoryAllScene();

    }
    #endregion

    #region 方法
    public void Awake()
	{
        // Set before the coroutine starts because tt itself reads Helper.Instance.
        Helper.Instance = this;
        StartCoroutine(tt());
	} 

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
	
	
	/// <summary>
	/// Guards RecoverTimeScale so it only restores a scale that was actually saved.
	/// </summary>
	public static bool mIsSetTimeScaleZero = false;
	
	public static void SetTimeScaleZero()
	{
		Debug.Log ("SetTimeScaleZero");
		//TimeScale 的时间尺缩放比例
		if (!mIsSetTimeScaleZero)
			mTimeScale = Time.timeScale;
		// Calling this again before recovering keeps the scale saved first.
		Time.timeScale = 0;
		mIsSetTimeScaleZero = true;
	}
	
	public static void RecoverTimeScale()
	{
		Debug.Log ("RecoverTimeScale");
        // Without a prior SetTimeScaleZero, the current time scale is left as is.
        if (mIsSetTimeScaleZero)
            Time.timeScale = mTimeScale; 
		mIsSetTimeScaleZero = false;
	}
	
	public  static void SendMessageToAllGameObject(string msgName)
	{
		// FindObjectsOfType returns only active objects, so inactive ones never get the message;
		// DontRequireReceiver lets objects without the method ignore it.
		UnityEngine.Object[] objs = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in objs)
        {
            if (obj == null)
            {
                continue;
            }
			obj.SendMessage(msgName,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Revive counter that OnPlayerDie checks against 3; it is reset there when the limit is
	/// reached and again in OnJieSuan.
	/// </summary>
	public static int fuhuotimes = 0;
	public static void OnPauseGame()
	{
		// Time stops before the broadcast, so receivers already see a timeScale of 0.
		SetTimeScaleZero();
        SendMessageToAllGameObject("OnPauseGame");
        SoundManager.instance.SetMusicVolum(0);
	}
	
	public static void OnContinueGame()
	{
		RecoverTimeScale();
		SendMessageToAllGameObject("OnContinueGame");
        SoundManager.instance.SetMusicVolum(1); // the music OnPauseGame muted
	}
	
	/// <summary>
	/// 人物死亡调用的方法
	/// </summary>
	public static void OnPlayerDie()
	{
        Instance.isPvEnow = false;

		CameraPosition.Instance.setCamFollow(false);
		// Set before the broadcast so OnPlayerDie receivers read IsPlayerDie as true.
		mIsPlayerDie = true;

        if (GameMessageMgr.Instance.mIsSingleModel)
        {
            // In single mode, fewer than 3 revives shows the revive prompt; at 3 or more, revival
            // is cancelled and the count restarts at 0. Other modes notify the server instead.
            if (fuhuotimes < 3)
            {
                NormalMainSet.m_sInstance.ShowFuHuoTips();
            }
            else
            {
                ButtonM.Instance.CancleHuofu();
                fuhuotimes = 0;
            }
        }else
        {
            //发送消息提示服务器 
            FuHuoNet.yaoshuizhanshiFuHuo();
        }
			

		SendMessageToAllGameObject("OnPlayerDie");
	}

	/// <summary>
	/// 人物复活调用的方法
	/// </summary>
	public static void OnPlayerFuHuo()
	{
        ButtonM.Instance.fuhuo.SetActive(false);
        
		// Clears the death flag before the controller revives the player; the revive is told to all, as the death is
		// (the player's controller, the boss fight, the buffs, the pet skill's cooldown, the boss's animation)
		mIsPlayerDie = false;

		SendMessageToAllGameObject("OnPlayerFuHuo");
        BuffProcessor.Instance.wudieffect();
	}
	
	/// 复活10秒倒计时调用的方法
	public static void OnDaoJiShi()
	{
		UIMgr.Instance.ShowUI(UIMgr.UIType.FuHuoDaoJiShi); // the 3-2-1 page: after a pause (_isPause) it goes on with the run
	}
	
	public static void OnStartRoleSelect()
	{
        //停止背景音乐、移动
		ScenePath.Instance.StopPlaying();
		ButtonM.Instance.mainset.SetActive(false); // the run's HUD goes with the run, as ButtonM.backdating hides it offline
		AdminTools.Instance.SetGameStatus(APPSTATUS.UI); // back in the lobby: no run (OnStartGame set GAMING)
		
		// Quitting restores the time scale and broadcasts OnQuitGame before the lobby UI loads.
		OnQuitGame();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        // The extra lobby display appears only outside forced guide, outside single mode, and when
        // ForceGuideEndToDaing is set.
        if (!CheckEnv.Instance.IsForceGuide && !GameMessageMgr.Instance.mIsSingleModel && CheckEnv.Instance.ForceGuideEndToDaing)
        {
            UIMgr.Instance.DatingShow();
        }


    }
    
    /// <summary>
    /// 竞技场注册
    /// </summary>
    public static void OnStartZhuCe()
    {
        UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);
    }

    /// <summary>
    /// Sets the game type before starting the player and score, and skips the camera, path and flag
    /// resets done by the other overload.
    /// </summary>
    public static void OnStartGame(GAMETYPE type)
    {
        MainPlayerController.Instance.m_GameType = type;
        MainPlayerController.Instance.OnStartGame();
        ScoreMgr.Instance.OnStartGame();
    
    }
	public static void OnStartGame()
	{
        CameraPosition.Instance.StopCameraFollow();
        CameraPosition.Instance.KeepTheDistanceForAxisOfCamera(0, 0);
       
        MainPlayerController.Instance.OnStartGame();
        
		ScenePath.Instance._rotationSpeed = 100;
        ScenePath.Instance.Reset(MAP_STATE.MAP_STATE_NORMAL);

        Helper.Instance.isPvEnow = true;   //控制平台代码的开关

        GameMessageMgr.Instance.isUseZhuqingting = false;
        Helper.Instance._isDoubleCoin = false;
        MainPlayerController.Instance._isObstacleToCoin = false;
        AdminTools.Instance.SetGameStatus(APPSTATUS.GAMING);
        FuHuoNet.f_Instance.startgame(0);
        //主界面金币向上移
        UIMoney.Instance.SetPositionFarAway();
        mIsPlayerDie = false;
        //使用技能
        SkillEffectMgr.Instance.UseSkillEffect();
        // The type is forced to NORMAL before the switch, so BossLoader always starts here;
        // StartAIChallange sets AICHALLENGE only after this returns.
        MainPlayerController.Instance.m_GameType = GAMETYPE.NORMAL;
        ScoreMgr.Instance.OnStartGame();
        switch (MainPlayerController.Instance.m_GameType)
        {
            case GAMETYPE.NORMAL:
            case GAMETYPE.AICHALLENGE:
                BossLoader.Instance.OnStartGame();
                break;
            case GAMETYPE.SPEED_MODE:
            case GAMETYPE.ITEM_MODE:
                break;
        }

        NormalMainSet.m_sInstance.SetComboEnergy();
	}

    /// <summary>
    /// 开始与AI挑战
    /// </summary>
    public static void StartAIChallange(int user_id)
    {
        int u_id = MainPlayerController.Instance.m_iUserId;
        Debug.Log("u_id:" + u_id);
        Debug.Log("user_id:" + user_id);
        JSONObject data = new JSONObject();
        data.AddField("user_id",user_id);
        Debug.Log("send gamelogic.challenge.enter user_id:" + data);
        // Sends gamelogic.challenge.enter with the chosen user_id; u_id is only logged.
        bool result = SocketClient.Instance.RequestAsyn("gamelogic.challenge.enter", data);
    }


    public static void StartAIChallange(ChallangeUserInfo userInfo)
    {
        int sel_role = userInfo.role_id;
        // Both move assets come from the role table row for the opponent's role_id.
        string moveAsset = ALLGameTables.ReadAllTables.Instance.RoleTables[sel_role].Asset;
        string moveAsset2 = ALLGameTables.ReadAllTables.Instance.RoleTables[sel_role].Asset2;
        ModelData mData = new ModelData(userInfo.role_id, userInfo.head_id, userInfo.body_id, userInfo.leg_id,
            moveAsset, moveAsset2, userInfo.pet_id, userInfo.ride_id);
        AIPlayerController.Instance.Init(mData,userInfo);
        foreach (int page in UIMgr.Instance.CurrentSceneList.ToArray()) UIMgr.Instance.HideUI((UIMgr.UIType)page); // the page it starts from (the list only hides: kept in the cache) is not over the run
        ButtonM.Instance.mainset.SetActive(true); // the run's HUD (NormalMainSet, read by OnStartGame), as the canvas start shows it
        OnStartGame();
        // Runs after OnStartGame, overriding the NORMAL type it set.
        MainPlayerController.Instance.m_GameType = GAMETYPE.AICHALLENGE;
    }

	public static void OnRestartGame()
	{
		// Quits first so the time scale is restored and OnQuitGame is broadcast, then starts
		// fresh; SingleCoin is zeroed after the start.
		OnQuitGame();
		
		mIsPlayerDie = false;
		
		OnStartGame();
        ScoreMgr.Instance.SingleCoin = 0;
	}
	
	public static void OnQuitGame()
	{
        // Clears IsGoPVE on every quit, including quits made from restart and role select.
        ZhuceRootNode.IsGoPVE = false;

		RecoverTimeScale();
		SendMessageToAllGameObject("OnQuitGame");
        SoundManager.instance.SetMusicVolum(1); // the music a pause muted (a quit from it: the lobby, a room, a fresh run)
	}

    /// <summary>
    /// 隐藏主页面特效
    /// </summary>
    /// <param name="ishide"></param>
    public static void HideDaTingXinShouEffect(bool ishide = false)
    {
        // true broadcasts HideDaTingXinShouEffect; false, the default, broadcasts
        // ShowDaTingXinShouEffect.
        if (ishide == true)
        {
            SendMessageToAllGameObject("HideDaTingXinShouEffect");
            
            
        }
        else
        {
            SendMessageToAllGameObject("ShowDaTingXinShouEffect");
        }

    }

	public static void OnJieSuan()
	{

        // Ending the run resets the revive count for the next run.
        fuhuotimes = 0;
        GameObject gt01 = GameObject.Find("G_T01(Clone)");
        GameObject bNaked = GameObject.Find("B_Naked(Clone)");
        if (gt01 != null)
        {
            gt01.SetActive(true);
        }
        if (bNaked != null)
        {
            bNaked.SetActive(true);
        }

        ScenePath.Instance.resetTimeSpeed();

        //显示结算
        ButtonM.Instance.jiesuan.SetActive(GameMessageMgr.Instance.mIsSingleModel); // logged in, the server's result page instead (JieSuanNet)
        //PVE开始界面模式下，双倍遗憾退出按钮才出现
        ButtonM.Instance.jiesuan.transform.Find("doublecoin").gameObject.SetActive(true);
        admobdemo.hidebanner();
        if (!GameMessageMgr.Instance.mIsSingleModel) JieSuanNet.Instance.SendMsg(); // logged in: the result through the server
        else { MM_DATA.addCoin(ScoreMgr.Instance.GetSingleCoin()); MM_DATA.SetScoreData(ScoreMgr.Instance.GetSingleScore()); } // single: the run's coins and best score kept
        BossLoader.Instance.bossCombat.StopCoroutine("ConditionOkIE"); // the boss trigger's wait ends with the run (its road goes)
    }

    #region byte和string之间转换 
    
	/// <summary>
	/// string转byte
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	public static byte[] ToBytes(string s)
	{
       // Encoding.Default depends on the platform, so the same string can yield different bytes on
       // different devices.
       return Encoding.Default.GetBytes(s);
	}
	
	#endregion

    /// <summary>
    /// 设置层
    /// </summary>
    /// <param name="obj"></param>
    public static void setLayerWithChild(GameObject obj, string layer)
    {
        obj.layer = LayerMask.NameToLayer(layer);
        // GetComponentsInChildren includes obj itself but skips inactive children, which keep
        // their old layer.
        foreach (Transform trans in obj.GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }

    /// <summary>
    /// 设置UISprite类型图片的atlas加载路径
    /// </summary>
    /// <param name="atlasName"></param>
    /// <param name="sprite"></param>
    public static void SetAtals(string atlasName,UISprite sprite)
    {
        string path = "Images_new/atlas/" + atlasName;
        // A missing atlas yields null, and that null is still assigned to the sprite.
        UIAtlas atlas = Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
        sprite.atlas = atlas;
    }
    #endregion


}
