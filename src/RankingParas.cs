/*
 * Controls the ranking panel's tabs and the four refresh countdowns shown on it. Update ticks once
 * per accumulated second, and each Fresh method takes 1000 from its millisecond counter, shows the
 * result through GameClock and, when it reaches zero, sends that ranking's request once. The
 * matching Req flag blocks repeat requests until a reply handler sets a new left time and clears
 * the flag, as ScoreGrid does for scores. Instance is set in Awake so the other ranking scripts
 * and RankingConnect can reach the live panel.
 */
using UnityEngine;

public class RankingParas : MonoBehaviour{
    #region 变量
    public static RankingParas Instance;
    //这个是判断现在那个表格正在显示的
    [HideInInspector]
    public int iShowingIndex = 0;
    
    //被展示的数据对象
    public RankMeiLiResult MeiLiResult;

    //可点击按钮对象
    public GameObject[] Tab;
    //滚动视图数组
    public GameObject[] ScrollView;

    //定期刷新的几个Label
    public UILabel m_FreshScore;
    public UILabel m_FreshMeiLi;
    public UILabel m_FreshCaiFu;
    public UILabel m_FreshHaoYou;

    //定时器
    private float RankTotalTime = 0;

    //剩余多少时间
    public int RankScoreLeftTime = 0;
    /// <summary>
    /// These counters, like RankScoreLeftTime, are in milliseconds and start at 0, so the first
    /// tick after about one second requests all four rankings.
    /// </summary>
    public int RankMeiLiLeftTime = 0;
    public int RankCaiFuLeftTime = 0;
    public int RankHaoYouLeftTime = 0;

    //请求
    public bool ReqRankScore = false;
    /// <summary>
    /// Each flag is true from sending a request until the reply that clears it.
    /// </summary>
    public bool ReqRankMeiLi = false;
    public bool ReqRankCaiFu = false;
    public bool ReqRankHaoYou = false;

    //默认stone显示的文本提示
    public GameObject meiliweishengbangTips;
    //魅力和蜂蜜的默认文本提示
    public GameObject weishengbangTips;


    public GameObject DouDoushangbanTips;
    public UILabel DouDouShangBan;
    public UILabel meiliweishangban;
    public GameObject HaoYouShow;
    #endregion

    #region 函数

    void Awake()
    {

        Instance = this;
    }

    //初始显示第一栏
    void Start()
    {
        // iShowingIndex starts at 0, so this first call hides and re-shows tab 0 and leaves only
        // the first scroll view active.
        HideAndShowBtn(0);
    }


    /// <summary>
    /// Tab and ScrollView are indexed together, so both need an entry at the old and the new index;
    /// the old tab's scale is reverted and its view hidden before the new view is shown.
    /// </summary>
    public void HideAndShowBtn(int iChangingIndex)
    {
        //先将原来的收回来
        GameObject ChangeTab = Tab[iShowingIndex];
        {
            ChangeTab.GetComponent<ChangeTable>().RevertScale();
            ScrollView[iShowingIndex].SetActive(false);
        }
        //展示新的
        ScrollView[iChangingIndex].SetActive(true);

        iShowingIndex = iChangingIndex;
    }

    //定期更新剩余时间以及请求
    void Update()
    {
        RankTotalTime += Time.deltaTime;

		//超过1秒时，才进行刷新，以防更新频率过高
		if (RankTotalTime > 1.0f)
		{
			// Subtracting instead of zeroing keeps the leftover fraction, so ticks average one per
			// second; a frame longer than two seconds still gives a single tick.
			RankTotalTime -= 1.0f;

			FreshScoreRank();
            FreshMeiLiRank();
            FreshCaiFuRank();
            FreshHaoYouRank();
		}
    }
    void FreshScoreRank()
    {
        int leftTime = RankScoreLeftTime;

        // Example: 2500 becomes 1500, then 500, then -500, which is clamped to 0 and sends the
        // request on that third tick.
        leftTime -= 1000;
        RankScoreLeftTime = leftTime;
        string strTime = GameClock.Instance.ShowLeftTime(leftTime, ":", ":");

        if (strTime != null)
        {
            m_FreshScore.text = string.Empty + strTime;
        }

        if (leftTime <= 0)
        {
            RankScoreLeftTime = 0;

            // Shown again at 0 so the label never displays a negative time.
            strTime = GameClock.Instance.ShowLeftTime(RankScoreLeftTime, ":", ":");

            if (strTime != null)
            {
                m_FreshScore.text = string.Empty + strTime;
            }
            // After sending, the counter keeps reaching zero every second, but the flag holds back
            // more requests until the reply clears it.
            if (ReqRankScore == false)
            {
                RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.FengShu_RANK_POINT);
                ReqRankScore = true;
            }
        }
    }

    void FreshMeiLiRank()
    {
        int leftTime = RankMeiLiLeftTime;

        leftTime -= 1000;
        RankMeiLiLeftTime = leftTime;
        string strTime = GameClock.Instance.ShowLeftTime(leftTime, ":", ":");

        if (strTime != null)
        {
            if (m_FreshMeiLi)
            {
                m_FreshMeiLi.text = string.Empty + strTime;
            }
        }

        if (leftTime <= 0)
        {
            RankMeiLiLeftTime = 0;

            strTime = GameClock.Instance.ShowLeftTime(RankMeiLiLeftTime, ":", ":");

            if (strTime != null && m_FreshMeiLi)
            {
                m_FreshMeiLi.text = string.Empty + strTime;
            }
            if (ReqRankMeiLi == false)
            {
                RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.MeiLi_RANK_POINT);

                ReqRankMeiLi = true;
            }
        }
    }

    void FreshCaiFuRank()
    {
        int leftTime = RankCaiFuLeftTime;

        leftTime -= 1000;
        RankCaiFuLeftTime = leftTime;
        string strTime = GameClock.Instance.ShowLeftTime(leftTime, ":", ":");

        if (strTime != null)
        {
            m_FreshCaiFu.text = string.Empty + strTime;
        }

        if (leftTime <= 0)
        {
            RankCaiFuLeftTime = 0;

            strTime = GameClock.Instance.ShowLeftTime(RankCaiFuLeftTime, ":", ":");

            if (strTime != null)
            {
                m_FreshCaiFu.text = string.Empty + strTime;
            }

            if (ReqRankCaiFu == false)
            {
                // The charm, wealth and friend countdowns repeat the score steps, each with its
                // own counter, flag and label.
                RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.CaiFu_RANK_POINT);

                ReqRankCaiFu = true;
            }
        }
    }
    void FreshHaoYouRank()
    {
        int leftTime = RankHaoYouLeftTime;

        leftTime -= 1000;
        RankHaoYouLeftTime = leftTime;
        string strTime = GameClock.Instance.ShowLeftTime(leftTime, ":", ":");

        if (strTime != null)
        {
            m_FreshHaoYou.text = string.Empty + strTime;
        }

        if (leftTime <= 0)
        {
            RankHaoYouLeftTime = 0;

            strTime = GameClock.Instance.ShowLeftTime(RankHaoYouLeftTime, ":", ":");

            if (strTime != null)
            {
                m_FreshHaoYou.text = string.Empty + strTime;
            }

            if (ReqRankHaoYou == false)
            {
                RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.HaoYou_RANK_POINT);

                ReqRankHaoYou = true;
            }
        }
    }

    #endregion
}
