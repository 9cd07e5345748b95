/*
 * Thin singleton front for the reward popup: each call first makes UIMgr obtain the RewardPanel,
 * so ActivityRewardPanel.Instance is set, and then passes the request on to it.
 */
using UnityEngine;

public class RewardPanelController
{
    private static RewardPanelController sInstance = new RewardPanelController();

    /// <summary>
    /// 创建签到奖励的面板界面
    /// </summary>
    public void ShowSignReward()
    {
        // This call must come first: the panel's Instance is set only when the panel has been
        // created and its Awake has run.
        UIMgr.Instance.GetPanel(UIMgr.UIType.RewardPanel);
        ActivityRewardPanel.Instance.ShowSignReward();
    }

    /// <summary>
    /// 创建此面板(这个里面包含了签到系统和活动系统的数据)
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void ShowReward(int id)
    {
        UIMgr.Instance.GetPanel(UIMgr.UIType.RewardPanel);
        ActivityRewardPanel.Instance.ShowReward(id);
    }

    /// <summary>
    /// 激活码领取
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void ShowReward(string id)
    {
        UIMgr.Instance.GetPanel(UIMgr.UIType.RewardPanel);
        ActivityRewardPanel.Instance.ShowReward(id);
    }

    public static RewardPanelController Instance
    {
        get
        {
            // Recreates the controller if the field was ever cleared.
            if (sInstance == null)
            {
                sInstance = new RewardPanelController();
            }
            return sInstance;
        }
    }
}
