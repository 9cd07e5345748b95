using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using MyNet;
using System;

public class UIMgr : MonoBehaviour
{
    public static UIMgr Instance;

    public enum UIType
    {
        #region UI类型

        Main_UI,           //主界面   
        SingleModelPage,   //单机模式界面
        Setting,           //设置
        ZhuCe,             //注册页面
        SingleDating,      //单机大厅
        Money,             //金币界面
        FuHuo_UI,          //倒计时界面
        FuHuoDaoJiShi,     //高级倒计时界面
        Pause,             //暂停
        LaBa,              //喇叭
        Shop,              //商城界面
        Sign,              //签到界面
        JiaoSe,            //角色选择界面
        Task,              //任务界面
        JieSuan,           //计算界面
        JiaoSeAll,         //角色选择界面
        DaTing,            //大厅界面
        AIChallenge_UI,    //AI挑战界面
        Ranking,           //好友排行榜界
        Activity,          //每日活动界面
        Chat,              //聊天界面
        XinXi,             //信息界面界面
        Friends,           //好友界面
        TaotaiTips,        //逃跑界面
        LogIn,				//显示登录界面
        ChooseModel,		//选择 单机 闯关 房间
        TimeOut,             //超时界面
        TryConnect,          //重连
        FightMain,           //战斗界面信息
        FightItemMain,       //战斗界面道具功能
        RewardPanel,         //奖励金币播放
        ChongzhiGift,        //充值飘金币
        Vip,                 //会员购买
        CreatePrivateRoom,   //创建私人房
        RoleMsg,             //角色界面
        Boss_UI,             //boss模式
        Skill_UI,            //技能选择模式
        SearchPrivate,       //私人房搜索
        NoticeWindows,		//确认对话框
        JuQing,              //剧情
		Share,				//分享奖励提示
		XiaoZhiTiao,		//小纸条
        SysNotice,           //公告界面
        AI_UI,               //AI模式界面
        Invite,              //邀请好友进入房间
        InviteTip0,          //系统 好友取消邀请 为开始放倒计时
        InviteTip1,          //确认取消邀请，返回大厅
        NetLoading,          //过渡界面
        ChatListDaTing,		//聊天列表-测试

        ChatListWorld,       //世界

        ChatListPrivate,       //私聊
        CompanyLogo,           //公司logo
        NewComerDating,        //新手首次进入的大厅
        NewComer,              //新手首次进入
        BossAttention_UI,      //boss界面出现提示(红色)
        BoLiPoSui,             //玻璃碎掉

        PvpWindow,				//对战服PVP状态提示
        TiChuRoom,            //离开房间
        GiftBag,             //礼包提示
        FriendLimitWarn,		//限制提示
        DouDouShop,			//兑换商城
		ShopSelect,         //商城刚进入选择档
		Present,
        RewardTeXiaoShow,		//得到乳猪特效
        Register,               //注册
        AllChat,                //世界聊天
        Dialog,                 // 聊天对话框
        BossTreasureChest,      //连续打败boss宝箱
        StartUI,
        #endregion

    };

    public enum ActionType
    {
        none,

        LeftIn,       //从左滑入                     
        RightIn,        //从右滑入                              
        UpIn,           //从上滑入                              
        DownIn,     //从下滑入     
        TopRightIn,   //从右上滑入

        LeftOut,      //向左滑出                      
        RightOut,       //向右滑出 
        UpOut,          //向上滑出
        DownOut,        //向下滑出
        ScaleInBack,        //缩放 弹入
        ScaleOutBack,      //缩放 回落
        LeftBottomOut, //向左下滑出
    }

    public List<UIMgr.UIType> m_LabaUILists;      //喇叭UI列表
    public List<UIMgr.UIType> m_MoneyUILists;     //电币UI列表

    private GameObject m_obj;

    private GameObject JiaoSe;
    private GameObject main;
    private GameObject shop;
    private GameObject sign;
    private GameObject pause;
    private GameObject fuHuo;
    private GameObject fuHuoDaoJiShi;//倒计时
    private GameObject jieSuan;
    private GameObject zhuCe;
    private GameObject jiaoSeAll;
    private GameObject daTing;
    private GameObject challenge;
    private GameObject ranking; 
    private GameObject task;
    private GameObject activity;
    private GameObject chat;
    private GameObject xinxi;
    private GameObject TaotaiTips;
    private GameObject setting;
    private GameObject friends;
    private GameObject shouye;
    private GameObject login;
    private GameObject laba;
    private GameObject chooseModel;
    private GameObject WaitingRoom;
    private GameObject timeOut;
    private GameObject tryConnect;
    private GameObject FightMain;
    private GameObject SingleDating;
    private GameObject FightItemMain;
    private GameObject Money;
    private GameObject CreatePrivateRoom;
    private GameObject RewardPanel;
    private GameObject ChongzhiGift;
    private GameObject Vip;
    private GameObject SingleModelPage;
    private GameObject RoleMsg;

    public GameObject[] panels;

    private GameObject NetLoading; //过渡界面
    private GameObject JuQing; //剧情
	private GameObject XiaoZhiTiao;    //小纸条
    private GameObject Invite;          //好友邀请
    private GameObject InviteTip0;      //系统操作提示
	public  GameObject InviteTip1;      //用户操作提示

    private GameObject ChatListWorld;		//聊天列表世界频道
    private GameObject ChatListDaTing;		//聊天列表-测试

    private GameObject ChatListPrivate;		//聊天列表私人频道

    //UI界面路径
    private List<string> m_ListPath;
    private UIChangeCB mFuncCache = null;


    private GameObject _clockTime;
    private bool      _inTask = false;              //是否在挑战
    private bool      _inVip = false;                //是否在vip
    private bool      _inShop = false;               //是否在商城
    private int       mm_private;
    private int       mm_type;
    private int       mm_iroomid;
    public bool       IsPVPJiesuan;
    public bool       IsSystemOutRoom;
    private List<int>       mCurrentSceneList = new List<int>();
    private List<int>       mGetPanelList = new List<int>();
    private Dictionary<UIMgr.UIType, int>           mUICacheMap = new Dictionary<UIMgr.UIType, int>();
    private Dictionary<UIMgr.UIType, int>           mSceneCacheMap = new Dictionary<UIMgr.UIType, int>();
    private List<UIMgr.UIType> mNeedInitOnGameStartList = new List<UIMgr.UIType>();
    private List<FirstIntoDaTingCb>          mFirstIntoDaTingCbList = new List<FirstIntoDaTingCb>();
    private Dictionary<UIMgr.UIType, UIChangeCB>          mUIChangeCBMap = new Dictionary<UIType, UIChangeCB>();
    private bool      mIsFirstInDaTing = true;

    public int        timeLoading = 9;
    public string     timeLoading_str = "网络出了点问题 请点击重试";
    private TimeSpan  ts = new TimeSpan(0, 0, 0);

    void Awake()
    {
        Instance = this;
    }

    //初始化计时器
    private void initClockTime()
    {
        _clockTime = Instantiate(Resources.Load("UI/Main/ClockTime")) as GameObject;
        ExClass.AddChild(m_obj, _clockTime);
        _clockTime.transform.localScale = new Vector3(5, 5, 5);
        _clockTime.transform.parent = base.transform;
    }

    //得到指定面板(预缓存)
    public GameObject GetPanel(UIMgr.UIType type)
    {
        this.InstantiateUI((int)type);
        panels[(int)type].SetActive(false);

        if (type != UIType.LaBa)
        {
            bool isExist = false;
            foreach (int t in mGetPanelList)
            {
                if (t == (int)type)
                {
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                mGetPanelList.Add((int)type);
            }
        }

        return panels[(int)type];
    }

    //获取所需对象
    public GameObject GetObject(UIMgr.UIType type)
    {
        this.InstantiateUI((int)type);
        panels[(int)type].SetActive(false);
        return panels[(int)type];
    }

    //根据场景类型移动喇叭位置
    private void SetLaBaPosition(UIMgr.UIType uType)
    {
        if (uType == UIMgr.UIType.DaTing)
        {
            UILaBa.Instance.SetDaTingPosition();
            if (UIChatListCtrl.m_sInstance && UIChatListDaTingCtrl.m_sInstance && UIChatListPrivateCtrl.m_sInstance)
            {
                UIChatListDaTingCtrl.m_sInstance.SetDaTingPosition();
                UIChatListCtrl.m_sInstance.SetDaTingPosition();
                UIChatListPrivateCtrl.m_sInstance.SetDaTingPosition();
            }
        }
        else if (uType == UIMgr.UIType.Chat)
        {
            UILaBa.Instance.SetChatPosition();
            if (UIChatListCtrl.m_sInstance && UIChatListDaTingCtrl.m_sInstance && UIChatListPrivateCtrl.m_sInstance)
            {
                UIChatListCtrl.m_sInstance.SetMainChatPosition();
                UIChatListDaTingCtrl.m_sInstance.SetPositionFarAway();
                UIChatListPrivateCtrl.m_sInstance.SetPositionFarAway();
            }
        }
        else
        {
            //不在大厅和聊天界面将列表隐藏起来

            if (UIChatListCtrl.m_sInstance)
            {
                UIChatListCtrl.m_sInstance.SetPositionFarAway();
                UIChatListDaTingCtrl.m_sInstance.SetPositionFarAway();
                UIChatListPrivateCtrl.m_sInstance.SetPositionFarAway();
            }

            if ( uType == UIMgr.UIType.Main_UI || uType == UIMgr.UIType.FuHuoDaoJiShi || uType == UIMgr.UIType.FightMain || uType == UIMgr.UIType.FightItemMain)
            {
                UILaBa.Instance.SetDownPosition();
            }
            else
            {
                for (int i = 0; i < m_LabaUILists.Count; i++)
                {
                    if (m_LabaUILists[i] == uType)
                    {
                        UILaBa.Instance.SetDaTingPosition();
                        return;
                    }
                }
                UILaBa.Instance.SetPositionFarAway();
            }
        }
    }

    //根据场景类型移动货币位置
    private void SetMoneyPosition(UIMgr.UIType uType)
    {      
        if(UIType.CompanyLogo == uType)
        {
            return;
        }
        if (uType == UIMgr.UIType.DaTing || uType == UIType.DouDouShop)
        {
            UIMoney.Instance.SetDaTingPosition();
        }
        else
        {
            for (int i = 0; i < m_MoneyUILists.Count; i++)
            {
                if (m_MoneyUILists[i] == uType)
                {
                    UIMoney.Instance.SetTopPosition();
                    return;
                }
            }
            UIMoney.Instance.SetPositionFarAway();
        }
    }

    //喇叭增加的UIType， 一定要加在这里
    private void AddLaBaShowUI()
    {
        m_LabaUILists.Add(UIType.DaTing);
    }

    private void AddMoneyShowUI()
    {
        m_MoneyUILists.Add(UIType.DaTing);
        m_MoneyUILists.Add(UIType.XinXi);
        m_MoneyUILists.Add(UIType.Ranking);
        m_MoneyUILists.Add(UIType.Friends);
        m_MoneyUILists.Add(UIType.JiaoSeAll);
        m_MoneyUILists.Add(UIType.Shop);
        m_MoneyUILists.Add(UIType.Vip);
        m_MoneyUILists.Add(UIType.JieSuan);
    }

    public void Sign()
    {
        if (GameMessageMgr.Instance.mIsSingleModel == false)
        {
            if (GameMessageMgr.Instance.NewComerGuideState >= 11)
            {
                RegirsterIntoDaTingCb(DatingShow);
            }
        }
    }

    // Use this for initialization

    void Start()
    {

        m_obj = base.transform.gameObject;
        panels = new GameObject[System.Enum.GetValues(typeof(UIMgr.UIType)).Length];
        m_ListPath = new List<string>()
        {
            //主界面
            "UI/Main/Main",			                //0    Main_UI,   
            //单机界面                                	
            "UI/SingleModel/SingleModel",			    //1    SingleModelPage,   
            //设置界面                                
            "UI/Setting/Setting",			            //2    Setting,   
            //注册界面                                                          
            "UI/zhuCe/zhuCe",			                //3    ZhuCe,             
            //单机大厅
            "UI/DaTing/SingleDaTing",                   //4    SingleDating,            
            //金币界面
            "UI/Money/Money",                           //5    Money,      
            //倒计时界面                            
            "UI/FuHuo/FuHuo",			                //6    FuHuo_UI,            
            //高级倒计时界面
            "UI/FuHuoDaoJiShi/FuHuoDaoJiShi",  		    //7    FuHuoDaoJiShi,     
            "UI/Pause/Pause",                           //8    Pause,
            "UI/LaBa/LaBa",                             //9    LaBa,
            "UI/Shop/Shop",                             //10    Shop,
            "UI/Sign/Sign",                             //11    Sign,
            "UI/JiaoSe/JiaoSe",                         //12    JiaoSe,
            "UI/Task/Task",                             //13    Task,
            "UI/JieSuan/JieSuan",                       //14    JieSuan,
            "UI/JiaoSeAll/JiaoSeAll",                   //15    JiaoSeAll,
            "UI/DaTing/DaTing",                         //16    DaTing,
            "UI/AI/AIChallenge",                        //17    AIChallenge_UI,
            "UI/Ranking/Ranking",                       //18    Ranking,
            "UI/Activity/Activity",                     //19    Activity,
            "UI/Chat/Chat",                             //20    Chat,
            "UI/XinXi/XinXi",                           //21    XinXi,
            "UI/Friends/Friends",                       //22    Friends,
            "UI/TaotaiTips/TaotaiTips",                 //23    TaotaiTips,
            "UI/LogIn/LogIn",                           //24    LogIn,
            "UI/ChooseModel/ChooseModel",               //25    ChooseModel,
            "UI/TimeOut/TimeOut",                       //26    TimeOut,
            "UI/TryConnect/TryConnect",                 //27    TryConnect,
            "UI/FightMain/FightMain",                   //28    FightMain,
            "UI/FightItemMain/FightItemMain",           //29    FightItemMain,
            "UI/RewardPanel/RewardPanel",               //30    RewardPanel,
            "UI/ChongzhiGift/ChongzhiGift",             //31    ChongzhiGift,
            "UI/Vip/Vip",                               //32    Vip,
            "UI/PrivateRoom/CreatePrivateRoom",         //33    CreatePrivateRoom,
            "UI/RoleMsg/RoleMsg",                       //34    RoleMsg,
            "UI/Boss/Boss",                             //35    Boss_UI,
            "UI/Skill/Skill",                           //36    Skill_UI,
            "UI/PrivateRoom/SearchPrivate",             //37    SearchPrivate,
            "UI/NoticeWindows/NoticeWindows",           //38    NoticeWindows,
            "UI/JuQing/JuQing",                         //39    JuQing,
            "UI/Share/Share",                           //40    Share,
            "UI/XiaoZhiTiao/XiaoZhiTiao",               //41    XiaoZhiTiao,
            "UI/SysNotice/SysNotice",                   //42    SysNotice,
            "UI/AI/AI",                                 //43    AI_UI,
            "UI/Invite/Invite",                         //44    Invite,
            "UI/Invite/InviteTip0",                     //45    InviteTip0,
            "UI/Invite/InviteTip1",                     //46    InviteTip1,
            "UI/NetLoading/NetLoading",                 //47    NetLoading,
            "UI/ChatList/ChatListDaTing",               //48    ChatListDaTing,
            "UI/ChatList/ChatListWorld",                //49    ChatListWorld,
            "UI/ChatList/ChatListPrivate",              //50    ChatListPrivate,
            "UI/CompanyLogo/CompanyLogo",               //51    CompanyLogo,
            "UI/NewComer/NewComerDating",               //52    NewComerDating,
            "UI/NewComer/NewComer",                     //53    NewComer,
            "UI/Boss/BossAttention",                    //54    BossAttention_UI,
            "UI/BoLiPoSui/BoLiPoSui",                   //55    BoLiPoSui,
            "UI/PvpWindow/PvpWindow",                   //56    PvpWindow,
            "UI/TiChuRoom/TiChuRoom",                   //57    TiChuRoom,
            "UI/GiftBag/GiftBag",                       //58    GiftBag,
            "UI/FriendLimitWarn/FriendLimitWarn",       //59    FriendLimitWarn,
            "UI/DouDouShop/DouDouShop",                 //60    DouDouShop,
            "UI/Shop/ShopSelect",                       //61    ShopSelect,
            "UI/Present/Present",                       //62    Present,
            "UI/RewardTeXiaoShow/RewardTeXiaoShow",     //63    RewardTeXiaoShow,
            "UI/Register/Register",                     //64    Register,
            "UI/Chat/AllChat",                          //65    AllChat,
            "UI/Chat/Dialog",                           //66    Dialog,
            "UI/Boss/BossTreasureChest",                //67    BossTreasureChest,
            "UI/StartUI/StartUI",                       //68    StartUI,
        };

        mNeedInitOnGameStartList = new List<UIMgr.UIType>()
        {
            UIMgr.UIType.SingleModelPage,   //单机模式界面
            UIMgr.UIType.Setting,           //设置
            UIMgr.UIType.Main_UI,           //主界面   
            UIMgr.UIType.SingleDating,      //单机大厅
            UIMgr.UIType.Money,      //金币界面
            UIMgr.UIType.FuHuo_UI,          //倒计时界面
            UIMgr.UIType.FuHuoDaoJiShi,     //高级倒计时界面
        };

        foreach (UIMgr.UIType needInitType in mNeedInitOnGameStartList)
        {
            int iType = (int)needInitType;
            panels[iType] = Instantiate(Resources.Load(m_ListPath[iType])) as GameObject;
            ExClass.AddChild(m_obj, panels[iType]);
            panels[iType].transform.localScale = new Vector3(5, 5, 5);
            panels[iType].transform.parent = base.transform;
            panels[iType].SetActive(true);
            panels[iType].SetActive(false);

            this.Destroy(needInitType);
            Resources.UnloadUnusedAssets();
        }

        AddMoneyShowUI();
        StartGameMe();
    }

    public void StartGameMe()
    {
      ShowUI(UIType.ZhuCe);
    }

    public void ShowNetLoading()
    {
        if (IsExistScene(UIType.ZhuCe))
        {
            return;
        }
        ShowUI(UIType.NetLoading);
        StartCountdownLoadingCoroutine();
    }

    public void StartCountdownLoadingCoroutine()
    {
        ts = new TimeSpan(0,0,timeLoading);
        this.StartCoroutine("CountdownLoadingCoroutine");
    }

    private IEnumerator CountdownLoadingCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        while(true)
        {
            string info = ts.Hours.ToString() + ":" + ts.Minutes.ToString() + ":" + ts.Seconds.ToString(); 
            ts = ts.Subtract(new TimeSpan(0, 0, 1));
            if(ts.TotalSeconds  <0 && !GameMessageMgr.Instance.mIsSingleModel)
            {
                Debug.Log("倒计时完毕");
                NoticeWindowsController.Instance.ShowTips(timeLoading_str);
                yield break;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void HideNetLoading()
    {
        HideUI(UIType.NetLoading);
        StopCoroutine("CountdownLoadingCoroutine");
    }
    //根据需求加载某个UI模块
    private GameObject InstantiateUI(int iIndex)
    {
        if (panels[iIndex] == null)
        {
            panels[iIndex] = Instantiate(Resources.Load(m_ListPath[iIndex])) as GameObject;
            ExClass.AddChild(m_obj, panels[iIndex]);
            panels[iIndex].transform.localScale = new Vector3(5, 5, 5);
            panels[iIndex].transform.parent = base.transform;
        }

        if (panels[iIndex].activeInHierarchy == false)
        {
            panels[iIndex].SetActive(true);
        }

        return panels[iIndex];
    }

    public void SetActivityObject(GameObject obj)
    {
        activity = obj;
        panels[(int)(UIType.Activity)] = obj;
        activity.transform.localPosition = Vector3.zero;
        activity.transform.localRotation = Quaternion.identity;
        activity.transform.localScale = new Vector3(5, 5, 5);
    }

    private void AdaptiveUI()
    {
        int designedWidht = 640;
        int designedHeight = 960;

        UIRoot uiRoot = this.GetComponent<UIRoot>();
        if (uiRoot != null)
        {
            if (Convert.ToSingle(Screen.height) / Screen.width > Convert.ToSingle(designedHeight) / designedWidht)
            {
                uiRoot.manualHeight = Mathf.RoundToInt(Convert.ToSingle(designedWidht) / Screen.width * Screen.height);
            }
            else
            {
                uiRoot.manualHeight = designedHeight;
            }
        }
    }

    public static float getCameraFOV(float currentFOV)
    {
        UIRoot uiRoot = FindObjectOfType<UIRoot>();
        float ratio = Convert.ToSingle(uiRoot.manualHeight / 640.0);
        return currentFOV * ratio;
    }

    public void FightItemGetBox()
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().GetDaojuHezi();
    }

    public void RegisterUICache(UIMgr.UIType type)
    {
        if (!mUICacheMap.ContainsKey(type))
        {
            mUICacheMap.Add(type, 1);
        }
    }

    public void ChangeUI(UIMgr.UIType type)
    {
        //处理挑战和商城的多种切换

        if (_inTask)
        {
            if (_inShop)
            {
                _inShop = false;
                type = UIMgr.UIType.Task;
            }
            else  if(type == UIType.Shop )
            {
                _inShop = true;
            }
            else
            {
                _inTask = false; 
            }
        }
        else
        {
            if (type == UIType.Task)
            {
                _inTask = true;
            }
        }
        //处理vip和商城的切换
       
        if (_inVip)
        {
            if (_inShop)
            {
                _inShop = false;
                type = UIType.Vip;
            }
            else if(type == UIType.Shop )
            {
                _inShop = true;
            }
            else
            {
                _inVip = false;
            }
        }
        else
        {
            if (type == UIType.Vip)
            {
                _inVip = true;
            }
        }
     
        if (type != UIType.ZhuCe && type != UIType.LogIn)
        {
            SetMoneyPosition(type);
        }

        int count = mCurrentSceneList.Count;
        if (type != UIMgr.UIType.DaTing)
        {
            for (int i = 0; i < count; i++)
            {
                if (mCurrentSceneList[i] == (int)type)
                {
                    return;
                }
            }
        }

        for (int i = 0; i < count; i++)
        {
            if (panels[mCurrentSceneList[i]] != null)
            {
                if ( !mUICacheMap.ContainsKey((UIType)mCurrentSceneList[i]))
                {
                    panels[mCurrentSceneList[i]].SetActive(false);
                    this.Destroy((UIType)mCurrentSceneList[i]);
                }
            }
        }

        int getPanelCount = mGetPanelList.Count;
        for (int i = 0; i < getPanelCount; i++)
        {
            if (panels[mGetPanelList[i]] != null)
            {
                panels[mGetPanelList[i]].SetActive(false);
                this.Destroy((UIType)mGetPanelList[i]);
            }
        }

        mCurrentSceneList.Clear();
        mGetPanelList.Clear();
        if (mUICacheMap.Count > 0)
        {
            foreach (UIMgr.UIType cacheType in mUICacheMap.Keys)
            {
                mCurrentSceneList.Add((int)cacheType);
            }
        }
        this.InstantiateUI((int)type);
        mCurrentSceneList.Add((int)type);

        if (mIsFirstInDaTing && type == UIType.DaTing)
        {
            ExeIntoDaTingCb();
            mIsFirstInDaTing = false;
        }
        else
        {
            mUIChangeCBMap.Clear();
        }
    }

    public void ShowUI(UIMgr.UIType type)
    {
        int count = mCurrentSceneList.Count;
        for (int i = 0; i < count; i++)
        {
            if (mCurrentSceneList[i] == (int)type  && CheckEnv.Instance.IsForceGuide == false)
            {
                panels[mCurrentSceneList[i]].SetActive(true);
                return;
            }
        }
        this.InstantiateUI((int)type);
        Vector3 postion = panels[(int)type].transform.localPosition;
        if (type == UIMgr.UIType.NewComer)
        {
            panels[(int)type].transform.localPosition = new Vector3(10000, postion.y, -4000);
        }
        else if (type == UIType.Share)
        {
            panels[(int)type].transform.localPosition = new Vector3(postion.x, postion.y, -4400);
        }
        else if (type == UIType.RoleMsg || type == UIType.Friends)
        {
            panels[(int)type].transform.localPosition = new Vector3(postion.x, postion.y, 0);
        }
        else if (type == UIType.TimeOut)
        {
            panels[(int)type].transform.localPosition = new Vector3(postion.x,postion.y,-5900);
        }
        else if(type == UIType.NewComerDating)
        {
            panels[(int)type].transform.localPosition = new Vector3(postion.x,postion.y,-1000);
        }
        else
        {
            panels[(int)type].transform.localPosition = new Vector3(postion.x, postion.y, -4000);
        }
        mCurrentSceneList.Add((int)type);
    }

    public void HideUI(UIMgr.UIType type)
    {
        for (int i = 0; i < mCurrentSceneList.Count; i++)
        {
            if (mCurrentSceneList[i] == (int)type)
            {
                if (panels[mCurrentSceneList[i]] != null)
                {
                    panels[mCurrentSceneList[i]].SetActive(false);
                }
                this.Destroy((UIType)mCurrentSceneList[i]);
                mCurrentSceneList.Remove(mCurrentSceneList[i]);
                i--;
                if (mUIChangeCBMap.ContainsKey(type))
                {
                    UIChangeCB cb = null;
                    cb = mUIChangeCBMap[type];
                    mUIChangeCBMap.Remove(type);
                    if (cb != null)
                    {
                        cb.Invoke();
                    }
                }
            }
        }
    }

    public void ChangeUI(UIMgr.UIType type, UIMgr.ActionType action, UIChangeCB func)
    {
        UIChangeCB cb = null;
        this.ChangeUI(type, action);
        cb = func;
        cb.Invoke();
    }

    public void ChangeUI(UIMgr.UIType type, UIMgr.ActionType action)
    {
        if (panels[(int)type] == null)
        {
            this.InstantiateUI((int)type);
            panels[(int)type].gameObject.SetActive(false);   //先隐藏
        }
        Vector3 startPos = panels[(int)type].transform.localPosition;
        Vector3 ItweenPos = new Vector3(0, 0, startPos.z);
        
        switch (action)
        {
            case UIMgr.ActionType.LeftIn:
                startPos = new Vector3(startPos.x - 640, startPos.y, startPos.z);
                break;
            case UIMgr.ActionType.RightIn:
                startPos = new Vector3(startPos.x + 640, startPos.y, startPos.z);
                break;
            case UIMgr.ActionType.UpIn:
                startPos = new Vector3(startPos.x, startPos.y + 1136, startPos.z);
                break;
            case UIMgr.ActionType.DownIn:
                startPos = new Vector3(startPos.x, startPos.y - 1136, startPos.z);
                break;
            case UIMgr.ActionType.ScaleInBack:
                break;
            default:
                this.ChangeUI(type);
                return;
        }
        this.ChangeUI(type);
        panels[(int)type].transform.localPosition = startPos;

        Hashtable hash = new Hashtable();
        hash.Add("isLocal", true);
        if (action != UIMgr.ActionType.ScaleInBack)
        {
            hash.Add("time", 1.0f);
            hash.Add("easetype", iTween.EaseType.easeOutBounce);
            hash.Add("position", ItweenPos);
            iTween.MoveTo(panels[(int)type], hash);
        }
        else
        {
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutBack);
            hash.Add("scale", new Vector3(5, 5, 5));
            panels[(int)type].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            iTween.ScaleTo(panels[(int)type], hash);
        }
    }

    public void ShowUIRegisterCB(UIMgr.UIType type, UIMgr.ActionType action, UIChangeCB func)
    {
        if (mUIChangeCBMap.ContainsKey(type))
        {
            mUIChangeCBMap[type] = func;
        }
        else
        {
            mUIChangeCBMap.Add(type,func);
        }
        this.ShowUI(type, action);
    }


    public void ShowUIRemoveCB(UIMgr.UIType type)
    {
        if (mUIChangeCBMap.ContainsKey(type))
        {
            mUIChangeCBMap.Remove(type);
        }
    }

    public void ShowUI(UIMgr.UIType type, UIMgr.ActionType action, UIChangeCB func)
    {
        UIChangeCB cb = null;
        this.ShowUI(type, action);
        cb = func;
        if (cb != null)
        {
            cb.Invoke();
        }
    }

    public void ShowUI(UIMgr.UIType type, UIMgr.ActionType action)
    {
        if (panels[(int)type] == null)
        {
            this.InstantiateUI((int)type);
            panels[(int)type].gameObject.SetActive(false);   //先隐藏
        }
        Vector3 startPos = panels[(int)type].transform.localPosition;
        Vector3 ItweenPos = new Vector3(0, 0, -800);
        
        switch (action)
        {
            case UIMgr.ActionType.LeftIn:
                startPos = new Vector3(-640, 0, -800);
                break;
            case UIMgr.ActionType.RightIn:
                startPos = new Vector3(640, 0, -800);
                break;
            case UIMgr.ActionType.UpIn:
                startPos = new Vector3(0, 1136, -800);
                break;
            case UIMgr.ActionType.DownIn:
                startPos = new Vector3(0, -1136, -800);
                break;
            case UIMgr.ActionType.TopRightIn:
                startPos = new Vector3(2500, 1800, 0);
                break;
            case UIMgr.ActionType.ScaleInBack:
                startPos = new Vector3(0, 0, -800);
                break;
            default:
                this.ShowUI(type);
                return;
        }
        panels[(int)type].transform.localPosition = startPos;
        this.ShowUI(type);
        Hashtable hash = new Hashtable();
        hash.Add("isLocal", true);
        if (action != UIMgr.ActionType.ScaleInBack)
        {
            hash.Add("time", 1.0f);
            hash.Add("easetype", iTween.EaseType.easeOutBounce);
            hash.Add("position", ItweenPos);
            iTween.MoveTo(panels[(int)type], hash);
        }
        else
        {
            hash.Add("time", 0.5f);
            hash.Add("easetype", iTween.EaseType.easeOutBack);
            hash.Add("scale", new Vector3(5, 5, 5));
            panels[(int)type].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            iTween.ScaleTo(panels[(int)type], hash);
        }
    }

    public void HideUI(UIMgr.UIType type, UIMgr.ActionType action, UIChangeCB func)
    {
        UIChangeCB cb = null;
        this.HideUI(type, action);
        cb = func;
        cb.Invoke();
        cb = null;
    }

    public void HideUI(UIMgr.UIType type, UIMgr.ActionType action)
    {
        if (panels[(int)type] == null)
        {
            this.InstantiateUI((int)type);
            panels[(int)type].gameObject.SetActive(false);   //先隐藏
        }
        Vector3 startPos = panels[(int)type].transform.localPosition;
        Vector3 ItweenPos = new Vector3(0, 0, startPos.z);
        switch (action)
        {
            case UIMgr.ActionType.LeftOut:
                ItweenPos = new Vector3(ItweenPos.x - 640, ItweenPos.y, startPos.z);
                break;
            case UIMgr.ActionType.RightOut:
                ItweenPos = new Vector3(ItweenPos.x + 640, ItweenPos.y, startPos.z);
                break;
            case UIMgr.ActionType.UpOut:
                ItweenPos = new Vector3(ItweenPos.x, ItweenPos.y + 1136, startPos.z);
                break;
            case UIMgr.ActionType.DownOut:
                ItweenPos = new Vector3(ItweenPos.x, ItweenPos.y - 1136, startPos.z);
                break;
            case UIMgr.ActionType.LeftBottomOut:
                ItweenPos = new Vector3(ItweenPos.x - 3400, ItweenPos.y, startPos.z);
                break;
            case UIMgr.ActionType.ScaleOutBack:
                break;
            default:
                panels[(int)type].transform.localPosition = new Vector3(startPos.x, startPos.y, -800);
                this.HideUI(type);
                return;
        }
        panels[(int)type].transform.localPosition = startPos;

        Hashtable hash = new Hashtable();
        hash.Add("time", 0.5f);
        hash.Add("isLocal", true);
        hash.Add("oncomplete", "HideUI");
        hash.Add("oncompleteparams", type);
        hash.Add("oncompletetarget", this.gameObject);
        if (action != UIMgr.ActionType.ScaleOutBack)
        {
            hash.Add("easetype", iTween.EaseType.easeInOutBack);
            hash.Add("position", ItweenPos);
            iTween.MoveTo(panels[(int)type], hash);
        }
        else
        {
            hash.Add("easetype", iTween.EaseType.easeInCubic);
            hash.Add("scale", new Vector3(0.01f,0.01f,0.01f));
            panels[(int)type].transform.localScale = new Vector3(5, 5, 5);
            iTween.ScaleTo(panels[(int)type], hash);
        }
    }

    public void ShowAndNotHide(UIMgr.UIType type)
    {
        this.InstantiateUI((int)type);
        mCurrentSceneList.Add((int)type);
    }

    public void ShowWaitingRoomOnFirst(int Type, int Private = 0, int iRoomId = 0)   //0单人，1多人，2PVP
    {
        CheckEnv.Instance.ConnectToFightSvr(Type, Private, iRoomId);
        CameraPosition.Instance.StopCameraFollow();
    }


    public void ShowWaitingRoomAfterConnect(int Type, int Private = 0, int iRoomId = 0)   //0单人，1多人，2PVP
    {
        mm_private = Private;
        mm_type = Type;
        mm_iroomid = iRoomId;
        if (Private == 2)      //是否是私人房
        {
            GameMsgHandler.Instance.AddCustomHandler("pvp.room.updateSend", ShowRoomCallBack);
            JSONObject param = new JSONObject(JSONObject.Type.OBJECT);
            param.AddField("room_id", iRoomId);
            param.AddField("action", 0);
            param.AddField("user_id", MainPlayerController.Instance.m_iUserId);
            param.AddField("token", MainPlayerController.Instance.m_strToken);
            param.AddField("attachment", Role.curModel.GetEquipString());
            SocketClient.Instance.RequestAsyn("pvp.room.updateSend", param);
        }
        else
        {
            AdminTools.Instance.SetGameStatus(APPSTATUS.FIGHTROOM);
            if (WaitingRoom == null)
            {
                WaitingRoom = Instantiate(Resources.Load("UI/WaitingRoom/WaitingRoom")) as GameObject;
                ExClass.AddChild(m_obj, WaitingRoom);
                WaitingRoom.transform.localScale = new Vector3(5, 5, 5);
                WaitingRoom.transform.parent = base.transform;
            }
            WaitingRoom.SetActive(true);
            AfterZhuceInPvp();

            //普通对战房    
            if (mm_private == 0)
            {
                WaitingRoom.GetComponent<ManageRoom>().SysCreateRoom(mm_type, mm_private);
            }

            //特定房间
            if (mm_private == 1)
            {
                WaitingRoom.GetComponent<ManageRoom>().PrivateCreatRoom(mm_type, mm_private, mm_iroomid);
            }
        }
    }

    public void AfterZhuceInPvp()
    {
        //显示等待房的隐藏其他东西
        SetAllPanelFalse();
        UILaBa.Instance.SetRoomChatPosition();
        int shopID = 500;
        int laBaNum = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(shopID);
        ChatManage.Instance.SetLaBaNum(laBaNum);

        //开始海怪移动
        FightGameController.Instance.StartManageMove();
    }

    private void ShowRoomCallBack(int cmd, JSONNode json)
    {
        if(json.HasField("result"))
        {
            int iResult = json.GetField("result").n;
            if(iResult == 3 || iResult == 4)
            {
                CheckEnv.Instance.RoomFull = 11;
            }
            else
            {
                if(AdminTools.Instance.GetGameStatus() == APPSTATUS.GAMING)
                {
                    UIMgr.Instance.HideNetLoading();
                    ScenePath.Instance.StopPlaying();
                    ButtonM.Instance.mainset.SetActive(false); // the run's HUD goes with the run, as in Helper.OnStartRoleSelect
                    ButtonM.Instance.Pause.SetActive(false); // and the canvas' pause panel of a HUD pause
                    Helper.OnQuitGame();
                    MainPlayerController.Instance.StopUpdateAction();
                    BuffProcessor.Instance.IsWudieffect();
                }

                AdminTools.Instance.SetGameStatus(APPSTATUS.FIGHTROOM);
                if (WaitingRoom == null)
                {
                    WaitingRoom = Instantiate(Resources.Load("UI/WaitingRoom/WaitingRoom")) as GameObject;
                    ExClass.AddChild(m_obj, WaitingRoom);
                    WaitingRoom.transform.localScale = new Vector3(5, 5, 5);
                    WaitingRoom.transform.parent = base.transform;
                }
                WaitingRoom.SetActive(true);

                //加入私人房间
                if (mm_private == 2)
                {
                    WaitingRoom.GetComponent<ManageRoom>().PrivateJoinRoom(mm_type, mm_private, mm_iroomid, json);
                }

                //显示等待房的隐藏其他东西
                SetAllPanelFalse();
                UILaBa.Instance.SetRoomChatPosition();
                int shopID = 500;
                int laBaNum = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(shopID);
                ChatManage.Instance.SetLaBaNum(laBaNum);

                //开始海怪移动
                FightGameController.Instance.StartManageMove();
            }
        }
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.updateSend", ShowRoomCallBack);
    }

    private void SetAllPanelFalse()
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != null)
            {
                panels[i].SetActive(false);
            }
        }
        mCurrentSceneList.Clear();
    }

    public void ShowWaitingAfterGame()
    {
        WaitingRoom.GetComponent<ManageRoom>().SetRoomType(0);   //显示震动准备
        WaitingRoom.transform.FindChild("DZ").localPosition = new Vector3(0, 0, -10000);
        SetAllPanelFalse();
        UILaBa.Instance.SetRoomChatPosition();
    }

    public void ShowWaitingAfterTaotai()
    {
        SetAllPanelFalse();
        WaitingRoom.transform.localPosition = new Vector3(0, 0, 0);
        UILaBa.Instance.SetRoomChatPosition();
    }
    public void ResetWaitingRoomAfterTaotai()
    {
        WaitingRoom.GetComponent<ManageRoom>().SetRoomType(2);
    }

    public void ShowJiesuanAndHideOthers()
    {
        IsPVPJiesuan = true;
        FightGameController.Instance.CloseAllBackViewCam();
        WaitingRoom.transform.Find("DZ/Camera_WaitingRoom").gameObject.SetActive(true);
        WaitingRoom.GetComponent<ManageRoom>().SetRoomType(1);                        //显示结算界面
        WaitingRoom.transform.localPosition = new Vector3(0, 0, 0);
        WaitingRoom.transform.FindChild("DZ").localPosition = new Vector3(0, 400, 0);
        SetAllPanelFalse();

        foreach (Transform tra in WaitingRoom.transform.Find("DZ/ground").GetComponentsInChildren<Transform>())
        {
            tra.gameObject.layer = LayerMask.NameToLayer("datingdunzi");
        }
        foreach (Transform tra in WaitingRoom.transform.Find("DZ/DZ_lingjiangtai").GetComponentsInChildren<Transform>())
        {
            tra.gameObject.layer = LayerMask.NameToLayer("DuizhangDating");
        }
    }

    //结算界面点击确定后，隐藏等待房，显示大厅界面
    public void HideWaitingAndShowDating()
    {
        WaitingRoom.SetActive(false);
        ChangeUI(UIType.DaTing);
    }

    //房间满了
    public void showRoomFull()
    {
        StartCoroutine(showroomfull());
    }

    //房间满了
    private IEnumerator showroomfull()
    {
        GameObject Tips = UIMgr.Instance.GetPanel(UIMgr.UIType.InviteTip0);

        UILabel PlayerLabel = Tips.transform.FindChild("tips").GetComponent<UILabel>();
        PlayerLabel.text = "该对战服务器已满，请更换服务器或者稍后再试！";

        ShowUI(UIMgr.UIType.InviteTip0);
        Tips.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        HideUI(UIMgr.UIType.InviteTip0);
    }

    private IEnumerator showTips()
    {
        if (IsSystemOutRoom)
        {
            GameObject Tips = UIMgr.Instance.GetPanel(UIMgr.UIType.InviteTip0);

            UILabel PlayerLabel = Tips.transform.FindChild("tips").GetComponent<UILabel>();
            PlayerLabel.text = "你因为未准备而被踢出房间";

            ShowUI(UIMgr.UIType.InviteTip0);

            yield return new WaitForSeconds(2.0f);

            HideUI(UIMgr.UIType.InviteTip0);
        }
        else
        {
            yield return null;
        }
    }

    //设置战力主界面自己信息
    public void SetMainRankMine(int iSerial, string name)
    {
        panels[28].GetComponent<FightMainSet>().SetMine(iSerial, name);
    }

    //设置战力界面碰到海怪显示状态
    public void SetOtherInfo(int iSerial, string name, bool bEliminate, int iDis)
    {
        panels[28].GetComponent<FightMainSet>().SetOtherInfo(iSerial, name, bEliminate, iDis);
    }

    //设置主界面排名
    public void SetMainRankNum(int iNum)
    {
        panels[28].GetComponent<FightMainSet>().SetRankNum(iNum);
    }

    //显示对战界面积分和金币
    public void ShowFightScoreAndCoin()
    {
        panels[28].GetComponent<FightMainSet>().AddCoin();
    }

    //显示单机模式下的积分和金币
    public void ShowNormalGameScoreAndCoin()
    {
        if (IsExistScene(UIType.Main_UI))
        {
            panels[0].GetComponent<NormalMainSet>().AddCoin();
        }
    }


    //对战道具界面相关
    public void SetItemMainRankMine(int iSerial, string name)
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().SetMine(iSerial, name);
    }

    public void SetItemOtherInfo(int iSerial, string name, bool bEliminate, int iDis)
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().SetOtherInfo(iSerial, name, bEliminate, iDis);
    }
    public void SetItemMainRankNum(int iNum)
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().SetRankNum(iNum);
    }

    public void ShowItemFightScoreAndCoin()
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().AddCoin();
    }

    public void ClearComboInfo()
    {
        panels[(int)UIType.FightMain].GetComponent<FightMainSet>().ClearCombo();
    }

    public void SetItemMainBoomCount(int iUserId, float fBoomCountTime)
    {
        panels[(int)UIType.FightItemMain].GetComponent<FightItemSet>().SetBoomCount(iUserId, fBoomCountTime);
    }

    /*计时*/
    public void setClockTimeCount(int counttime)
    {
        if (counttime > 0)
        {
            _clockTime.GetComponent<ClockTime>().startClock(counttime);
        }
    }

    //延时更改UI
    public void ChangeUILater(UIMgr.UIType type, Action completeAction = null)
    {
        StartCoroutine(ChangeUILaterCoroutine((int)type, completeAction));
    }

    public void ShowUILater(UIMgr.UIType type, Action completeAction = null)
    {
    }
    IEnumerator ChangeUILaterCoroutine(int iType, Action completeAction)
    {
        yield return new WaitForSeconds(3.0f);
        ChangeUI((UIType)iType);
        if(completeAction != null)
        {
            completeAction();
        }
    }

    #region 游戏暂停
    //暂停游戏
    public void OnPauseGame()
    {
        if (GameMessageMgr.Instance.mIsSingleModel)
        {
            ChangeUI(UIType.SingleModelPage);
            SinglePageRootNode.Instance.ChangeUI(SinglePageRootNode.SceneType.pause);
        }
        else
        {
            this.ShowUI(UIType.Pause);
        }
    }

    //开始注册界面
    public void OnStartZhuCe()
    {
        this.ChangeUI(UIType.ZhuCe);
    }

        #endregion

    public List<int> CurrentSceneList
    {
        get
        {
            return mCurrentSceneList;
        }
    }

    public void GotoDatingLoading()
    {
        List<UIMgr.UIType> NeedLoadAfterTipsType = new List<UIMgr.UIType>()
        {
            UIMgr.UIType.RoleMsg,
            UIMgr.UIType.JieSuan,
        };
        foreach (UIMgr.UIType needInitType in NeedLoadAfterTipsType)
        {
            int iType = (int)needInitType;
            panels[iType] = Instantiate(Resources.Load(m_ListPath[iType])) as GameObject;
            ExClass.AddChild(m_obj, panels[iType]);
            panels[iType].transform.localScale = new Vector3(1, 1, 1);
            panels[iType].transform.parent = base.transform;
            panels[iType].SetActive(true);
            panels[iType].SetActive(false);

            this.Destroy(needInitType);
        }
        Resources.UnloadUnusedAssets();
    }


    #region 大厅时间

    public void RegirsterIntoDaTingCb(FirstIntoDaTingCb func)
    {
        mFirstIntoDaTingCbList.Add(func);
    }

    public void DestroyIntoDaTingCb(FirstIntoDaTingCb func)
    {
        if (mFirstIntoDaTingCbList.Contains(func))
        {
            mFirstIntoDaTingCbList.Remove(func);
        }
    }

    public void ExeIntoDaTingCb()
    {
        for (int i = 0; i < mFirstIntoDaTingCbList.Count; i++)
        {
            FirstIntoDaTingCb cb = null;
            cb = mFirstIntoDaTingCbList[i];
            if (cb != null)
            {
                cb();
            }
        }
        mFirstIntoDaTingCbList.Clear();
    }

    #endregion

    //判断当前界面是否存在
    public bool IsExistScene(UIMgr.UIType type)
    {
        foreach (int id in mCurrentSceneList)
        {
            if (id == (int)type)
            {
                return true;
            }
        }
        return false;
    }

    void OnApplicationPause(bool ispause)
    {
        if (ispause)
        {
        }
        else
        {
            string folderPath = null;
            #if UNITY_EDITOR || UNITY_IOS
            folderPath = Application.persistentDataPath + "/";
            #elif UNITY_ANDROID
            folderPath = Application.persistentDataPath + "/";
            #endif
            string fileName = "help.json";
            if (System.IO.File.Exists(folderPath + fileName) )
            {
                string hud_string = FileHelper.Instance.LoadFile(folderPath, fileName);
                JSONObject tmpJSon = new JSONObject(hud_string);
                if (tmpJSon.list[0].HasField("id"))
                {
                    GameHelpNet.Instance.mAttachID = (int)tmpJSon.list[0].GetField("id").n;
                    if (IsExistScene(UIType.ZhuCe))
                    {
                        RegirsterIntoDaTingCb(AttachHelp);
                    }
                    else
                    {
                        AttachHelp();
                    }
                }
            }
        }
    }

    private void AttachHelp()
    {
        GameHelpNet.Instance.SendAttachMsg();
    }

    public void CheckSetting()
    {
        if (!System.IO.File.Exists(CreateLogInArchive.Instance.UserfolderPath + "/setting.json"))
        {
            string sounds = "[{\"sound\":true,\"soundEffect\":true,\"taskAwardGet\":false}]";
            FileHelper.Instance.CreateFile(CreateLogInArchive.Instance.UserfolderPath, "/setting.json", sounds);
        }
        else
        {
            string setting_string = FileHelper.Instance.LoadFile(CreateLogInArchive.Instance.UserfolderPath, "/setting.json");
            JSONObject tmpJSon = new JSONObject(setting_string);
            GameMessageMgr.Instance.mIsPlayMusic = tmpJSon.list[0].GetField("sound").b;
            GameMessageMgr.Instance.mIsPlaySoundEffect = tmpJSon.list[0].GetField("soundEffect").b;
            if (tmpJSon.list[0].HasField("taskAwardGet"))
            {
                GameMessageMgr.Instance._taskAwardGet = tmpJSon.list[0].GetField("taskAwardGet").b;
            }
        }
    }


    public void RegisterFuncCache(UIChangeCB func)
    {
        mFuncCache = func;
    }

    public void DatingShow()
    {
        if (GameMessageMgr.Instance.SignState == 1)
            ChangeToSysNotice();
        else
        {
            DaTingRootNode.Instance._isShowActivity = true;
            ActivityNetNew.Instance.GetActivityList();
        }
    }

    public void ChangeToSysNotice()
    {
        ShowUI(UIType.SysNotice, ActionType.ScaleInBack);
    }

    private void Destroy(UIMgr.UIType type)
    {
        if (panels[(int)type] != null)
        {
            if (!mSceneCacheMap.ContainsKey(type))
            {
                UnityEngine.Object.DestroyImmediate(panels[(int)type]);
            }
            else
            {
                panels[(int)type].SetActive(false);
            }
        }
    }

    #region Scene UI缓存
    public void RegisterSceneCache(UIMgr.UIType type)
    {
        if (!mSceneCacheMap.ContainsKey(type))
        {
            mSceneCacheMap.Add(type, 1);
        }
    }

    public void DestroySceneCache(UIMgr.UIType type)
    {
        if (mSceneCacheMap.ContainsKey(type))
        {
            mSceneCacheMap.Remove(type);
            UnityEngine.Object.DestroyImmediate(panels[(int)type]);
        }
        Resources.UnloadUnusedAssets();
    }

    public void OnlyRemoveSceneCache(UIMgr.UIType type)
    {
        if (mSceneCacheMap.ContainsKey(type))
        {
            mSceneCacheMap.Remove(type);
        }
    }

    #endregion

    //如果连接断开, 如果是对战模式，自动暂停
    public void PauseWhenOffline()
    {
        if (AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTGAMING)
        {
            Helper.OnPauseGame();
        }
    }

    public void ShowMainUIAfterReConnect()
    {
        HideUI(UIType.TryConnect);

        if (AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTROOM)
        {
            if (FightGameController.Instance != null)
            {
                FightGameController.Instance.ClearAllData();
            }
            if (WaitingRoom != null)
            {
                WaitingRoom.GetComponent<ManageRoom>().QuitRoom();
                ExClass.DestroyAndClearProperty(WaitingRoom);
                WaitingRoom = null; 
            }
            ShowUI(UIType.DaTing);
            AdminTools.Instance.SetGameStatus(APPSTATUS.UI);
        }
        else if (AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTGAMING)
        {
            if (WaitingRoom != null)
            {
                ScenePath.Instance.StopPlaying();
                if (FightGameController.Instance != null)
                {
                    FightGameController.Instance.ClearAllData();
                }
                MainPlayerController.Instance.StopFightGame();
                WaitingRoom.GetComponent<ManageRoom>().QuitRoom();
                ExClass.DestroyAndClearProperty(WaitingRoom);
                WaitingRoom = null;
            }
             ShowUI(UIType.DaTing);
            AdminTools.Instance.SetGameStatus(APPSTATUS.UI);
        }
    }
}
