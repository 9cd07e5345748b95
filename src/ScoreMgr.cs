/*
 * Keeps the score state of one run and the account totals sent by the server. OnStartGame clears
 * the run values and restarts UpdateCoroutine. That coroutine polls ScenePath each frame, turns
 * the distance gained into score, records the run distance and calls ShowDistance at each 1000
 * boundary. Coins, boss fights, fruit and other sources add to SingleScore through the Plus
 * methods, with cloud, coin and combo multipliers. SetDataFromServer loads totals, VIP level and
 * best score; at the end of a run, Judge and PlayXinjilu compare the run against them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreMgr : BinderHost
{
    public static ScoreMgr Instance;

    /// <summary>
    /// Score per unit of distance. Awake adds Para1000 / 1000, so with Para1000 at 0 it stays 2.
    /// </summary>
    private float ParaA = 2;                 //游戏得分参数因子
    private float Para1000 = 0;         //游戏得分参数因子
    private float ParaB = 12;                  //金币加分参数因子
    private float ParaC = 1;                 //距离得分参数因子
    private float ParaD = 10;               //道具产生距离加分参数因子
    [HideInInspector]
    public float ParaCoinJieSuan = 1;          //结算界面金币倍数
    [HideInInspector]
    public float ParaCoinGuanKa = 1;        //关卡结算时金币放大倍数
    [HideInInspector]
    public float ParaRoleScore = 1;          //关卡结算时金币放大倍数
    private float ParaItem = 1f;             //获取道具时得分系数
    private float ParaPet = 2f;             //宠物得分系数

    public bool IsReceivedData;

    private float coefficient;//系数

    /// <summary>
    /// 金币数量
    /// </summary>
    private int TotalCoin;
    /// <summary>
    /// 代币数量
    /// </summary>
    private int TotalDaibi;

    /// <summary>
    /// 信用点 数据
    /// </summary>
    private int TotalCredit;

    private int _slotTicket;

    private float mBossCombatScore;
    private float mBossCombatScoreJieSuan;

    public int _coinType = 1;

    private int VIP;
    public int VipTime1;
    public int VipTime2;
    public int VipTime3;

    public string QVip = string.Empty;

    private int m_pMaxScore;    /*最高积分*/

    /// <summary>
    /// 单局游戏积分
    /// </summary>
    private int TotalScore;

    /// <summary>
    /// 单局游戏距离
    /// </summary>
    private int TotalDis;

    public float SingleScore;
    public float SingleCoin;
    private float SingleDis;           //单局游戏距离

    private float SingleDisItem;     //达到1000米时特效显示距离

    private float AddedScore;        //护盾积分值
    private float AddedCoin;        //金币积分
    private float AddedItem;            //道具积分
    public GameObject TipObj;

    /// <summary>
    /// Latch set by ChangeSingleScore once the score has run out; Init does not reset it.
    /// </summary>
    public bool isLeastScore = false;     //每次扣除的积分是否减到最低值

    /// <summary>
    /// Best score used by PlayXinjilu. It starts as the server's best score and is raised when a
    /// run beats it.
    /// </summary>
    public int Pojilu;  

    public static int zuanshinum;

    /// <summary>
    /// Clears the run counters, TotalScore, TotalDis and the settlement boss score. Coins, Daibi,
    /// credit, VIP data, ParaCombo and isLeastScore are kept.
    /// </summary>
    private void Init()
    {
        TotalScore = 0;
        TotalDis = 0;
        SingleScore = 0;
        SingleCoin = 0;
        SingleDis = 0;
        SingleDisItem = 0;
        mBossCombatScoreJieSuan = 0f;
    }
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        ParaA += Para1000 / 1000.0f;
    }
    /// <summary>
    /// 设置单局游戏距离
    /// </summary>
    /// <param name="distans"></param>
    /// <returns></returns>
    public float setSingDis(float distans)
    {
        return SingleDis = distans;
    }

    /// <summary>
    /// 加分函数
    /// </summary>
    /// <param name="num"></param>
    public void PlusScoreByDis(float DisInternal)
    {
        SingleScore += DisInternal * ParaA;
    }

    public void ResetBossScore()
    {
        mBossCombatScore = 0;
    }

    public void SetBossScoreByDis(float dist)
    {
        // Replaces the current boss score instead of adding to it. For example, distance 50 with
        // ParaA 2 gives 100.
        mBossCombatScore = dist * ParaA;
    }

    public void PlusBossScoreForJieSuan()
    {
        // Adds each boss score to the settlement total. ResultScore, OnRestartGame and
        // ResetBossScoreForJieSuanEnd clear that total.
        mBossCombatScoreJieSuan += mBossCombatScore;
    }

    public void ResetBossScoreForJieSuanEnd()
    {
        mBossCombatScoreJieSuan = 0;
    }

    /// <summary>
    /// 女王对战得分。
    /// </summary>
    /// <param name="killReward"></param>
    /// <param name="totalKillCount"></param>
    public void KillBoss(float killReward, int totalKillCount)
    {
        // The reward is added before multiplying by the kill count. For example, 100 plus reward
        // 50 with two kills gives 300, and zero kills give 0.
        mBossCombatScore += killReward;
        mBossCombatScore *= (float)totalKillCount;
    }

    public float GetBossScore()
    {
        return mBossCombatScore;
    }

    public void PlusBossScore()
    {
        // Adds the boss score to the run score without clearing it, so a second call adds it
        // again.
        SingleScore += mBossCombatScore;
    }

    /// <summary>
    /// 加分
    /// </summary>
    /// <param name="num"></param>
    public void PlusScore(float score)
    {
		if (ScenePath.Instance.mIsInCloud) {
			// Inside the cloud the cloud passive raises the score. For example, 100 with a 0.2
			// bonus becomes 120.
			score *= (1 + PassiveSkill.Instance.GetCloundPassiveScore());
		}
        SingleScore += score; 
    }

    public void PlusScoreByCoin(float CoinNum)
    {
		// Each coin is worth ParaB, scaled by combo and coin passive. For example, 3 coins, combo
		// 0.5 and passive 0.1 give 3 × 12 × 1.5 × 1.1 = 59.4 before any cloud bonus.
		float tem = CoinNum * ParaB * (1 + ParaCombo) * (1 + PassiveSkill.Instance.GetCoinPassiveScore(_coinType));
		if (ScenePath.Instance.mIsInCloud) {
			tem *= (1 + PassiveSkill.Instance.GetCloundPassiveScore());
		}
        SingleScore += tem; 
        
        // The coin count grows by the raw amount; the multipliers do not apply to it.
        SingleCoin += CoinNum;
    }


    /// <summary>
    /// 获取总分数
    /// </summary>
    /// <returns></returns>
    public int GetTotalScore()
    {
        return TotalScore;
    }

    public void SetTotalScore(int score)
    {
        TotalScore = score;   
    }

    /// <summary>
    /// 最高积分存储
    /// </summary>
    /// <param name="score"></param>
    public void SetMaxScore(int score)
    {
        // Only raises the best score; a lower score leaves it unchanged.
        if (m_pMaxScore < score)
        {
            m_pMaxScore = score;
        }
    }
    /// <summary>
    /// 获得最高分数
    /// </summary>
    /// <returns></returns>
    public int GetMaxScore()
    {
        return m_pMaxScore;
    }

    /// <summary>
    /// 获取总金币数
    /// </summary>
    /// <returns></returns>
    public int GetTotalCoin()
    {
        return TotalCoin;          
    }

    /// <summary>
    /// 获取宝箱中的金币数量
    /// </summary>
    /// <returns></returns>
    public void GetTreasureChestOfCoin(int num)
    {
        TotalCoin = TotalCoin + num;    
    }
    /// <summary>
    /// 获取宝箱之中的钻石个数
    /// </summary>
    /// <param name="num"></param>
    public void GetTreasureChestOfDiamond(int num)
    {
        TotalDaibi = TotalDaibi + num;    
    }

    /// <summary>
    /// 处理服务器传过来的数据
    /// </summary>
    /// <param name="num"></param>
    public void GetTreasureChestOfSlotTicket(int num)
    {
        _slotTicket += num;     
    }

    /// <summary>
    /// 将客户端的金币设置为服务器传过来的数据
    /// </summary>
    /// <param name="num"></param>
    public void SetTotalCoin(int num)
    {
        TotalCoin = num;
    }


    /// <summary>
    /// 获取总代币数
    /// </summary>
    /// <returns></returns>
    public int GetTotalDaibi()
    {
        return TotalDaibi;          
    }

    /// <summary>
    /// 设置总代币数
    /// </summary>
    public void SetTotalDaibi(int num)
    {
        TotalDaibi = num;
        // Only this setter updates zuanshinum; the treasure-chest adder changes TotalDaibi alone.
        zuanshinum = TotalDaibi;
        Debug.Log("zuanshinum  **** TotalDaibi"+zuanshinum);
    }

    /// <summary>
    /// 信用点 数据
    /// </summary>
    /// <returns></returns>
    public int GetTotalCredit()
    {
        return TotalCredit;
    }

    /// <summary>
    /// 信用点 数据
    /// </summary>
    public void SetTotalCredit(int num)
    {
        TotalCredit = num;
    }

    public int GetSlotTicket()
    {
        return _slotTicket;
    }

    public void SetSlotTicket(int num)
    {
        _slotTicket = num;
    }

    /// <summary>
    /// 获取单局金币数
    /// </summary>
    /// <returns></returns>
    public int GetSingleCoin()
    {
        return (int)SingleCoin;
    }

    /// <summary>
    /// 获取单局游戏得分
    /// </summary>
    /// <returns></returns>
    public int GetSingleScore()
    {
        return (int)SingleScore;   
    }

    /// <summary>
    /// 扣除单局积分 后的 积分
    /// </summary>
    /// <returns></returns>
    /// 
    public int ChangeSingleScore(int num)
    {
        //扣除积分的函数, 并且记录的总分数也要改变
        if (isLeastScore == true)
        {
            //如果每次扣除的积分都小于0 则以后不在扣除
            SingleScore = 0;
        }
        else
        {
            // Each call removes 1% of the current score, so 200 becomes 198. Once the score is not
            // positive, it is set to 0 and isLeastScore latches, so every later call returns 0.
            if (SingleScore>0)
            {
                //每次扣除积分的规则看情况，可能修改数值
                SingleScore -= SingleScore * 0.01f;
            }
            else
            {
                SingleScore = 0;
                isLeastScore = true;
            }
        }
        return (int)SingleScore;
    }

    public float ParaCombo;
    /// <summary>
    /// 连击时的加分规则
    /// </summary>
    /// <param name="num"></param>
    public void ComboScoreAdd(float comboadd)
    {
        // Replaces the combo bonus used by later PlusScoreByCoin calls. A value of 0.5 makes each
        // coin worth 1.5 times as much.
        ParaCombo = comboadd;
    }
    public int GetVip()
    {
        return VIP;
    }
    public void SetVip(int vip)
    {
        VIP = vip;
        // Levels 1 to 3 map to a tag string and 0 or below clears it. Any level above 3 keeps the
        // previous tag.
        if (VIP <= 0)
        {
            QVip = string.Empty;
        }
        else if (VIP == 1)
        {
            QVip = "{Gongy_img_19}";
        }
        else if (VIP == 2)
        {
            QVip = "{Gongy_img_20}";
        }
        else if (VIP == 3)
        {
            QVip = "{Gongy_img_21}";
        }
    }
    /// <summary>
    /// 吃到双倍金币果实后的加分值
    /// </summary>
    public void SetFruitCoinScore()
    {
        SingleScore += 400;
    }
    /// <summary>
    /// 处理服务器传过来的数据
    /// </summary>
    /// <param name="viptime1"></param>
    /// <param name="viptime2"></param>
    /// <param name="viptime3"></param>
    /// <param name="iScore"></param>
    /// <param name="iCoin"></param>
    /// <param name="iDaibi"></param>
    /// <param name="iDis"></param>
    public void SetDataFromServer(int viptime1, int viptime2, int viptime3, ref int iScore, ref int iCoin, ref int iDaibi,ref int iDis,ref int iCre)
    {
        VipTime1 = viptime1;
        VipTime2 = viptime2;
        VipTime3 = viptime3;
        // The highest tier with time left wins. For example, times 5, 0 and 2 give VIP 3.
        if (VipTime3 > 0)
        {
            SetVip(3);
        }
        else if (VipTime2 > 0)
        {
            SetVip(2);
        }
        else if (VipTime1 > 0)
        {
            SetVip(1);
        }
        else
        {
            SetVip(0);
        }

        // The server score becomes the best score, the record PlayXinjilu compares against, and
        // TotalScore.
        m_pMaxScore = iScore;
        Pojilu = m_pMaxScore;
        GameDataStatistics.Intance.MaxscoreData();
        Debug.Log("---m_pMaxScore---" + m_pMaxScore);
        TotalScore = iScore;
        TotalCoin = iCoin;
        TotalDaibi = iDaibi;
        TotalCredit = iCre;
        TotalDis = iDis;
        TotalDis = iDis;
        // Set to true after all server values are stored; this class never sets it back.
        IsReceivedData = true;
    }

    public bool Judge()
    {
        bool returnResult = false;
        // Raises TotalScore to a better run score and returns true only in that case. A larger
        // coin count is also kept but does not change the result. Both values are truncated to
        // int.
        if (SingleScore > TotalScore)
        {
            TotalScore = (int)SingleScore;
            returnResult = true;
        }
        if (SingleCoin > TotalCoin)
        {
            TotalCoin = (int)SingleCoin;
        }
        return returnResult;
    }

    /// <summary>
    /// 显示距离和加分 也是在这里
    /// </summary>
    public void ShowDistance()
    {
        if (TipObj != null)
        {
            
            TipObj.SetActive(true);
            // The coroutine is started by its name, so HideObj must keep that name. It hides
            // TipObj after 2 seconds.
            StartCoroutine("HideObj", TipObj);
        }

        // Goes through PlusScore, so this passive bonus also gets the cloud multiplier.
        PlusScore(PassiveSkill.Instance.GetThousandPassiveScore());
    }

    public float ResultScore()
    {
        // Returns the truncated run score and also clears the settlement boss score as a side
        // effect.
        coefficient = 1f;
        float score = GetSingleScore();

        mBossCombatScoreJieSuan = 0f;
        
        return score;
    }


    //新纪录
    public void PlayXinjilu()
    {
        Debug.Log(" <<<<pojilu>>>>>>  11    "+Pojilu);
        int score = (int)ResultScore();
        // A beaten record is stored right away, so a second call with the same score hides the
        // marker.
        if (score > Pojilu)
        {
            Pojilu = score;
            JieSuanUIController.Instance.xinjilu.SetActive(true);
        }
        else
        {
            JieSuanUIController.Instance.xinjilu.SetActive(false);
        }
        Debug.Log("-------<<<<<< pojilu>>>>  22" + Pojilu);
    }

    IEnumerator HideObj(GameObject obj)
    {
        yield return new WaitForSeconds(2);
        obj.SetActive(false);
    }

    /// <summary>
    /// 获得单局游戏距离信息
    /// </summary>
    /// <returns></returns>
    public float GetDistance()
    {
        return SingleDis;          
    }

    public override void ChangeDataFromServer()
    {
        base.ChangeDataFromServer();
    }

    public override void EnableBind()
    {
        base.EnableBind();

    }

    public override void DisableBind()
    {
        base.DisableBind();
    }

    public void ResetCustomMsg()
    {
        OnStartGame();
    }

    IEnumerator UpdateCoroutine()
    {
        float oldDist = 0f;
        float dist = 0f;
        float deltaDist = 0f;
        RealTime.toastText("d1");
        // Ends when ScenePath stops playing. oldDist starts at 0, so the first frame scores all
        // distance already run.
        while (ScenePath.Instance.IsPlaying)
        {
            dist = ScenePath.Instance.TotalPlayerRunDistance;
            deltaDist = dist - oldDist;
            // No distance score is added while the boss UI is shown. oldDist still advances, so
            // that distance is never scored later.
            if (!BossLoader.Instance.IsUIShow())
            {
                ScoreMgr.Instance.PlusScoreByDis(deltaDist);
            }
			// Run distance is not updated inside the cloud, so GetDistance keeps the last value
			// from outside it.
			if (!ScenePath.Instance.mIsInCloud) {
            	ScoreMgr.Instance.setSingDis(dist);
			}
            // Integer division detects crossing a 1000 boundary: going from 980 to 1010 gives 0 <
            // 1. ShowDistance runs once for such a frame, even if it skips past several
            // boundaries.
            if ((int)oldDist / 1000 < (int)(oldDist + deltaDist) / 1000)
            {
                ScoreMgr.Instance.ShowDistance();
            }
            RealTime.toastText("d2");
            oldDist = dist;
            yield return null;
        }
    }

    void OnRestartGame()
    {
        mBossCombatScoreJieSuan = 0f;
    }

    public void OnStartGame()
    {
        if (null != NormalMainSet.m_sInstance)
        {
            NormalMainSet.m_sInstance.showhi();
        }
        Init();
        // Stopping every coroutine first keeps only one UpdateCoroutine running. It also cancels a
        // pending HideObj.
        StopAllCoroutines();
        StartCoroutine(UpdateCoroutine());
    }
}
