/*
 * Holds client-side game state in one shared instance: audio settings, new-player guide progress,
 * task and sign-in values, UI tab choices, and per-run records of items, actions, obstacles and
 * death points. GameMessageNet reads the per-run maps to build its report, and
 * DestoryCustomPassMsg clears that per-run part. ChangeSetting and ResetLocalGameDate write the
 * audio flags and task-award flag to setting.json in the user folder.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 保存玩家数据单例
/// </summary>
public class GameMessageMgr 
{
    public bool mIsReConnection = false;//判断关卡里重连
    public int NewComerGuideState = -1;//判断当前所应跳转的新手引导的状态值 -1未完成 1一阶段 2二阶段 3三阶段 4四阶段 5五阶段
    public int NewComerGuideID = -1;//判断新手引导是否完成 -1其他状态1完成
    public bool mIsSingleModel = true;//单机模式
    public bool mIsPlayMusic = true;
    public bool mIsPlaySoundEffect = true;

    private int mSignState = 0;//签到状态
    public int currentStateTaskID = 0;//当前故事模式关卡号
    public bool isCompelteTask = false;
    public bool isTopScore = false;
    public bool isPVPWin = false;
    public bool isUseZhuqingting = false;

    public int continueCount = 0;//记录关卡里连续消灭金蛋敌人的数量
    public bool isChangeUV = false;//判断是否已经性换了UV
    public bool isOnSevenRoad = false;//判断是否出现了780米的记录
    public bool isFruitCoinTrigger = false;//判断当前的新手引导进度是否完成到了吃下第一个水果金币
    public bool isShowMagnetIcon = false;

    
    public Dictionary<int,int> ItemMap = new Dictionary<int, int>();//当前关卡道具记录  
    public Dictionary<int,int> mItemAllMap = new Dictionary<int, int>();//当前关卡道具记录所有初始值
    public Dictionary<int, int> mExpendeItemMap = new Dictionary<int, int>();//当前使用道具记录
    public Dictionary<string, int> playerActionMap = new Dictionary<string, int>();//玩家行为记录
    public Dictionary<ItemCreator.TypeObstacle, int> obstacleItemMap = new Dictionary<ItemCreator.TypeObstacle, int>();//关卡中踩到的障碍物记录
    public Dictionary<string, int> DeathNodeMap = new Dictionary<string, int>();//关卡中死亡点记录
    public List<GameObject> FruitCommonCoin = new List<GameObject>();//记录当前场景下的生成水果金币

    /// <summary>
    /// Created when the class is first used; the null check in Instance only matters if this field
    /// is cleared.
    /// </summary>
    private static GameMessageMgr sInstance = new GameMessageMgr();//单例对象
    public int _rankIUTabIndex = 0;//0-周榜 1-世界榜 2-好友榜
    public bool rankAndfriendSet = false;
    public int _friendUITabIndex = 1;//0-好友列表 1-好友申请
    public bool friendToranking = false;

    public int _taskAwardCoint = 0;
    public bool _taskAwardGet = false;
    public int _taskAwardDiamond = 0;

    public bool SignStateSet;
    public int Signday;
    public int CrownId;
    
    /// <summary>
    /// 获取总的钻石和金币的数量
    /// </summary>
    public int TotalCoinCount
    {
        get
        {
            // Adds the ItemMap counts for keys 702 and 703, counting each 703 as ten: with 702 =
            // 50 and 703 = 3 the total is 50 + 30 = 80. A missing key counts as zero, and 0 is
            // returned when neither is present.
            if (Instance.ItemMap.ContainsKey(702) || Instance.ItemMap.ContainsKey(703))
            {
                int count = 0;
                int count2 = 0;
                if (Instance.ItemMap.ContainsKey(702))
                {
                    count = Instance.ItemMap[702];
                }
                if (Instance.ItemMap.ContainsKey(703))
                {
                    count2 = Instance.ItemMap[703] * 10;
                }
                return count + count2;
            }
            else
            {
                 return 0;
            }
        }
    }

    public int SignState
    {
        get { return mSignState; }
        set {
            mSignState = value;
        }
    }

    public int xinSignDay
    {
        get { return Signday; }
        set
        {
            Signday = value;
        }
    }

    public int  CrownIDZ
    {
        get { return CrownId; }
        set
        {
            CrownId=value;
        }
    }

   /// <summary>
    /// 销毁单局信息
    /// </summary>
    public void DestoryCustomPassMsg()
    {
        // New dictionaries replace the old ones, so code still holding a reference to a previous
        // map keeps its old data. mExpendeItemMap, FruitCommonCoin and the PVP and task flags are
        // left as they are.
        ItemMap = new Dictionary<int, int>();
        mItemAllMap = new Dictionary<int, int>();
        playerActionMap = new Dictionary<string, int>();
        DeathNodeMap = new Dictionary<string, int>();
        obstacleItemMap = new Dictionary<ItemCreator.TypeObstacle, int>();
        isTopScore = false;
        isUseZhuqingting = false;
        continueCount = 0;
        isChangeUV = false;
        isShowMagnetIcon = false;
    }
	
    /// <summary>
    /// 获取MessageMgr实例对象
    /// </summary>
    public static GameMessageMgr Instance
    {
        get 
        {
            if (sInstance == null)
            {
                sInstance = new GameMessageMgr();
            }
            return sInstance; 
        }
    }
	
    public void ResetLocalGameDate() 
    {
        // Turns both audio switches back on and writes them to the settings file straight away.
        Instance.mIsPlayMusic = true;
        Instance.mIsPlaySoundEffect = true;
        ChangeSetting();
    }

    //更改json
    public void ChangeSetting()
    {
        // Expects setting.json to hold a list whose first element has "sound" and "soundEffect"
        // fields; "taskAwardGet" is written only if it already exists. The whole object is then
        // written back over the file.
        string str = FileHelper.Instance.LoadFile(CreateLogInArchive.Instance.UserfolderPath, "/setting.json");
        JSONObject j = new JSONObject(str);
        j.list[0].GetField("sound").b = Instance.mIsPlayMusic;
        j.list[0].GetField("soundEffect").b = Instance.mIsPlaySoundEffect;
        if (j.list[0].HasField("taskAwardGet"))
        {
            j.list[0].GetField("taskAwardGet").b = Instance._taskAwardGet;
        }
        FileHelper.Instance.CreateFile(CreateLogInArchive.Instance.UserfolderPath, "/setting.json", j.ToString());
    }
}
