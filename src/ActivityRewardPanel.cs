/*
 * Shows a reward popup that lists reward icons with counts, filled from activity, code-key or
 * sign-in data, and clears them when its button is clicked. Awake caches the child objects, wires
 * the button and stores the component in the static Instance, which callers use once the panel
 * exists. Each Show method clones the "reward" template under "Rewards", sets its icon and count
 * label, records it in mRwardList and asks UIMgr to show the panel. A click starts a coroutine
 * that hides every child of "Rewards" at 0.2 second intervals and then hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动界面奖励控制文件
/// </summary>

public class ActivityRewardPanel : MonoBehaviour {
    /// <summary>
    /// Shown only in ShowSignReward when the VIP level is at least 1, placed at (80, 53) beside the
    /// doubled reward.
    /// </summary>
    public GameObject yaoshuiReward = null; //摇奖签到获得价值两倍的药水进入背包

    /// <summary>
    /// Children found by name in Awake; mReward is the template that every reward entry is cloned
    /// from.
    /// </summary>
    private Transform mTitleLabel;
    private Transform mRewardPanel;
    private GameObject mReward;
    private GameObject mButton;
    /// <summary>
    /// Path objects picked per reward slot in PlayeRewardAction, by how many rewards are on the
    /// panel.
    /// </summary>
    public GameObject Line_1;
    public GameObject Line_2;
    public GameObject Line_3;
    public GameObject Line_4;
    public GameObject Line_5;
    /// <summary>
    /// Path picked for the child currently being processed by PlayeRewardAction.
    /// </summary>
    private GameObject mCurLine;

    /// <summary>
    /// Every entry created by the Show methods is added here, and RefreshPosition lays them out
    /// from this list.
    /// </summary>
    private List<GameObject> mRwardList = new List<GameObject>();

    /// <summary>
    /// Replaced by the scene component in Awake, so Instance gives the live panel only after Awake
    /// has run.
    /// </summary>
    private static ActivityRewardPanel sInstance = new ActivityRewardPanel();

    void Awake()
    {
        // FindChild returns null for a missing name, so the following .gameObject calls throw if
        // "reward" or "Button" is absent.
        mTitleLabel = transform.FindChild("TitleLabel");
        mRewardPanel = transform.FindChild("Rewards");
        mReward = transform.FindChild("reward").gameObject;
        mButton = transform.FindChild("Button").gameObject;
        UIEventListener.Get(mButton).onClick = ButtonClick;
        sInstance = this;

        // While the new-comer guide has not finished the ChangeCloth step, the lobby dressing
        // effect is hidden; ButtonClick shows it again under the same test.
        if (DaTingUIItem.Dating_instance != null
            && NewComerGuide.Instance != null
            && NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) == false)
        {
            DaTingUIItem.Dating_instance.HideZhuangBanEffect();
        }
    }

    void OnEnable()
    {
        // Adds 0.1 to x on every enable, so the shift builds up: after three enables the panel
        // sits 0.3 to the right of where it started.
        Vector3 v = this.transform.localPosition;
        this.transform.localPosition = new Vector3(v.x + 0.1f, v.y, v.z);
    }

    /// <summary>
    /// 创建此面板(这个里面包含了签到系统和活动系统的数据)
    /// </summary>
    /// <param name="activityId">Activity identifier.</param>
    public void ShowReward(int activityId)
    {
        //如果活动是登陆类型的显示不一样,大于10000 是登录领取类型 开服七天登录奖励
        if (activityId / 10000 == 1)
        {
            // Integer division picks login rewards: 10003 / 10000 = 1 uses that login entry's
            // Label as title, while 9999 or 20000 give 0 or 2 and use the generic congratulation
            // text.
            mTitleLabel.GetComponent<UILabel>().text = ActivityJsonData.Instance.mActivityCLogInMap[activityId].Label;
        }
        else
        {
            mTitleLabel.GetComponent<UILabel>().text = "恭喜，您获得以下奖励：";
        }

        //这里表示奖励的数量
        int count = ActivityJsonData.Instance.mActivityRewardMap[activityId].RewardCount.Count;
        // RewardCount is read with the same index, so it needs at least as many entries as
        // RewardID; an id missing from either dictionary throws.
        for (int i = 0; i < ActivityJsonData.Instance.mActivityRewardMap[activityId].RewardID.Count; i++)
        {
            // The clone takes the template's active state, so it is switched on explicitly.
            GameObject r = Instantiate(mReward) as GameObject;
            ExClass.AddChild(mRewardPanel.gameObject, r);
            r.gameObject.SetActive(true);
            r.transform.localScale = new Vector3(1, 1, 1);
            int id = ActivityJsonData.Instance.mActivityRewardMap[activityId].RewardID[i];
            r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
            // The first child label shows "x" and the count, e.g. count 5 gives "x5".
            r.transform.GetChild(0).GetComponent<UILabel>().text = "x" + ActivityJsonData.Instance.mActivityRewardMap[activityId].RewardCount[i];
            mRwardList.Add(r);
        }

        // Lays out the entries before the panel scales in.
        RefreshPosition();

        UIMgr.Instance.ShowUI(UIMgr.UIType.RewardPanel,UIMgr.ActionType.ScaleInBack);
    }

    /// <summary>
    /// 创建此面板(这个是激活码系统数据)
    /// </summary>
    /// <param name="activityId">Activity identifier.</param>
    public void ShowReward(string activityId)
    {
        // Same flow as the int overload, but rewards come from mCDKeyRewardMap keyed by the string
        // and the title is always the generic text.
        mTitleLabel.GetComponent<UILabel>().text = "恭喜，您获得以下奖励：";

        //这里表示奖励的数量
        int count = ActivityJsonData.Instance.mCDKeyRewardMap[activityId].RewardCount.Count;
        for (int i = 0; i < ActivityJsonData.Instance.mCDKeyRewardMap[activityId].RewardID.Count; i++)
        {
            GameObject r = Instantiate(mReward) as GameObject;
            ExClass.AddChild(mRewardPanel.gameObject, r);
            r.gameObject.SetActive(true);
            r.transform.localScale = new Vector3(1, 1, 1);
            int id = ActivityJsonData.Instance.mCDKeyRewardMap[activityId].RewardID[i];
            r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
            r.transform.GetChild(0).GetComponent<UILabel>().text = "x" + ActivityJsonData.Instance.mCDKeyRewardMap[activityId].RewardCount[i];
            mRwardList.Add(r);
        }

        RefreshPosition();

        UIMgr.Instance.ShowUI(UIMgr.UIType.RewardPanel,UIMgr.ActionType.ScaleInBack);
    }

    /// <summary>
    /// 创建签到奖励的面板界面
    /// </summary>
    public void ShowSignReward()
    {
        // Here the title object is used as a UISprite, while the other Show methods treat it as a
        // UILabel.
        mTitleLabel.GetComponent<UISprite>().spriteName = "Renw_text_03";
        // The VIP level decides whether the potion is shown, whether the count is doubled and
        // where the entry sits.
        int Vipical = ScoreMgr.Instance.GetVip();
        if (Vipical <= 0)
        {
            yaoshuiReward.SetActive(false);
        }
        else if (Vipical >= 1)
        {
            yaoshuiReward.SetActive(true);
            yaoshuiReward.transform.localPosition = new Vector3(80, 53f, 0);
        }
        // Sign-in always produces exactly one entry.
        GameObject r = Instantiate(mReward) as GameObject;
        ExClass.AddChild(mRewardPanel.gameObject, r);
        r.transform.localScale = new Vector3(1, 1, 1);
        r.gameObject.SetActive(true);

        // The day being claimed is one past the stored sign day; any value of 7 or more is capped
        // to 7.
        int signday = GameMessageMgr.Instance.xinSignDay + 1;
        int itemCounts = UISignButtonNet.sInstance.resultcounts; //摇奖结果的数量
        int itemIds = UISignButtonNet.sInstance.resultitemIds; //摇奖结果的Id
        if (signday >= 7)
        {
            signday = 7;
            // On day 7 the lottery count picks the index into mSignMap[7]: 30 (or 60 with VIP)
            // gives 0, 40 or 80 gives 1, 35888 or 71776 gives 2, 3 (or 6 with VIP) gives 3, and 6
            // without VIP or 12 gives 4; any other count leaves the template's icon and label
            // unchanged.
            if (itemCounts == 30 || (itemCounts == 60 && Vipical >= 1))
            {
                int id = JsonReadClass.Instance.mSignMap[signday].Reward[0];
                int count = JsonReadClass.Instance.mSignMap[signday].Count[0];
                r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                // Without VIP the table count is shown at x = 3; with VIP the count is doubled,
                // e.g. 10 shows "x 20", and moved to x = -60 to leave room for the potion.
                if (Vipical <= 0)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                    r.transform.localPosition = new Vector3(3f, 0, 0);
                }
                else if (Vipical >= 1)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                    r.transform.localPosition = new Vector3(-60f, 0, 0);
                }
            }
            else if (itemCounts == 40 || itemCounts == 80)
            {
                int id = JsonReadClass.Instance.mSignMap[signday].Reward[1];
                int count = JsonReadClass.Instance.mSignMap[signday].Count[1];
                r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                if (Vipical <= 0)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                    r.transform.localPosition = new Vector3(3f, 0, 0);
                }
                else if (Vipical >= 1)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                    r.transform.localPosition = new Vector3(-60f, 0, 0);
                }
            }
            else if (itemCounts == 35888 || itemCounts == 71776)
            {
                int id = JsonReadClass.Instance.mSignMap[signday].Reward[2];
                int count = JsonReadClass.Instance.mSignMap[signday].Count[2];
                r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                if (Vipical <= 0)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                    r.transform.localPosition = new Vector3(3f, 0, 0);
                }
                else if (Vipical >= 1)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                    r.transform.localPosition = new Vector3(-60f, 0, 0);
                }
            }
            else if (itemCounts == 3 || (itemCounts == 6 && Vipical >= 1))
            {
                int id = JsonReadClass.Instance.mSignMap[signday].Reward[3];
                int count = JsonReadClass.Instance.mSignMap[signday].Count[3];
                r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                if (Vipical <= 0)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                    r.transform.localPosition = new Vector3(3f, 0, 0);
                }
                else if (Vipical >= 1)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                    r.transform.localPosition = new Vector3(-60f, 0, 0);
                }
            }
            else if (itemCounts == 6 || itemCounts == 12)
            {
                int id = JsonReadClass.Instance.mSignMap[signday].Reward[4];
                int count = JsonReadClass.Instance.mSignMap[signday].Count[4];
                r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
                if (Vipical <= 0)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                    r.transform.localPosition = new Vector3(3f, 0, 0);
                }
                else if (Vipical >= 1)
                {
                    r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                    r.transform.localPosition = new Vector3(-60f, 0, 0);
                }
            }
        }
        else
        {
            // Days 1 to 6 always show index 0 of that day's entry, centered at x = 0 without VIP.
            int id = JsonReadClass.Instance.mSignMap[signday].Reward[0];
            int count = JsonReadClass.Instance.mSignMap[signday].Count[0];
            r.GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
            if (Vipical <= 0)
            {
                r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count;
                r.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (Vipical >= 1)
            {
                r.transform.GetChild(0).GetComponent<UILabel>().text = "x " + count * 2;
                r.transform.localPosition = new Vector3(-60f, 0, 0);
            }
        }

        // RefreshPosition is not called here, so the position set above is kept.
        mRwardList.Add(r);

        UIMgr.Instance.ShowUI(UIMgr.UIType.RewardPanel,UIMgr.ActionType.none);
    }

    /// <summary>
    /// 刷新奖励界面的位置
    /// </summary>
    private void RefreshPosition()
    {
        // Only one, two or three entries get a layout; other counts keep their current positions.
        // Two entries sit at -74.33 and 114.33 and three at -121.5, 20 and 161.5 (141.5 apart),
        // both rows centered on x = 20.
        int count = mRwardList.Count;
        if (count == 1)
        {
            mRwardList[0].transform.localPosition = new Vector3(4, 70, 0);
        }
        else if (count == 2)
        {
            mRwardList[0].transform.localPosition = new Vector3(-74.333336f, -20, 0);
            mRwardList[1].transform.localPosition = new Vector3(114.333336f, -20, 0);
        }
        else if (count == 3)
        {
            mRwardList[0].transform.localPosition = new Vector3(-121.5f, -20, 0);
            mRwardList[1].transform.localPosition = new Vector3(20, -20, 0);
            mRwardList[2].transform.localPosition = new Vector3(161.5f, -20, 0);
        }
    }

    /// <summary>
    /// Read by RewardPanelController after UIMgr.GetPanel, which is what brings the panel into
    /// existence so Awake can set it.
    /// </summary>
    public static ActivityRewardPanel Instance
    {
        get { return sInstance; }
    }


    #region 其他回调方法
    #region 按钮回调方法

    public void ButtonClick(GameObject o)
    {
        // Restores the dressing effect hidden in Awake; if MoneyControl exists it also re-enables
        // its colliders and clears the forced guide flag.
        if (DaTingUIItem.Dating_instance != null
            && NewComerGuide.Instance != null
            && NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) == false)
        {
            DaTingUIItem.Dating_instance.ShowZhuangBanEffect();

            // 开启炼药大师时，点完领取，激活所有功能开关
            if (MoneyControl.Instance != null)
            {
                MoneyControl.Instance.RevertHideBoxCollider();
                CheckEnv.Instance.ForceGuideEndToDaing = false;
            }
        }

        // Started by name, so it can also be stopped by name through StopCoroutine.
        StartCoroutine("PlayeRewardAction");
    }
    #endregion

    #region 动画
    public IEnumerator PlayeRewardAction()
    {
        // Children are only deactivated, not destroyed, so childCount stays the same and each
        // child is visited once.
        int count = mRewardPanel.childCount;
        for (int i = 0; i < mRewardPanel.childCount; i++)
        {
            // The path depends on the total: one reward uses Line_2, two use Line_4 then Line_5,
            // three use Line_1 to Line_3; more than three keep the previous path.
            if (count == 1)
            {
                mCurLine = Line_2;
            }
            else if (count == 2)
            {
                if (i == 0)
                {
                    mCurLine = Line_4;
                }
                else if (i == 1)
                {
                    mCurLine = Line_5;
                }
            }
            else if (count == 3)
            {
                if (i == 0)
                {
                    mCurLine = Line_1;
                }
                else if (i == 1)
                {
                    mCurLine = Line_2;
                }
                else if (i == 2)
                {
                    mCurLine = Line_3;
                }
            }

            GameObject o = mRewardPanel.GetChild(i).gameObject;
            // Each child waits 0.2 seconds before it is hidden, so three rewards take about 0.6
            // seconds before the panel closes.
            yield return new WaitForSeconds(0.2f);
            o.SetActive(false);
        }
        // The panel is hidden without animation once every child has been hidden.
        UIMgr.Instance.HideUI(UIMgr.UIType.RewardPanel,UIMgr.ActionType.none);
    }

    /// <summary>
    /// 播放奖励动画
    /// </summary>
    /// <param name="o"></param>
    private void RewardMove(GameObject o, GameObject line)
    {
        // Copies the nodes of the line's iTweenPath into an array.
        List<Vector3> tvList = line.GetComponent<iTweenPath>().nodes;
        Vector3[] list = new Vector3[tvList.Count];
        for (int i = 0; i < tvList.Count; i++)
        {
            list[i] = tvList[i];
        }

        // Moves the object in local space to (197, -650) over 0.5 seconds; when done, iTween calls
        // HideUI on this panel's object with the moved reward.
        Hashtable ht = new Hashtable();
        ht.Add("time", 0.5f);
        ht.Add("isLocal", true);
        ht.Add("oncomplete", "HideUI");
        ht.Add("oncompleteparams", o);
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("position", new Vector3(197, -650, 0));
        iTween.MoveTo(o, ht);
    }

    /// <summary>
    /// Completion callback named in RewardMove; it switches off the reward that finished moving.
    /// </summary>
    public void HideUI(GameObject o)
    {
        o.SetActive(false);
    }
    #endregion
    #endregion
}
