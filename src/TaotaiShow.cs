/*
 * Each time it is enabled, fills the rank, single-run score and coin labels from
 * FightGameController and ScoreMgr, so a reopened panel shows the latest run.
 */
using UnityEngine;

public class TaotaiShow : MonoBehaviour
{
    public UILabel RankLable;
    public UILabel ScoreLable;
    public UILabel CoinLable;
    void OnEnable()
    {
        RankLable.text = FightGameController.Instance.m_iRank.ToString();
        ScoreLable.text = ScoreMgr.Instance.GetSingleScore().ToString();
        CoinLable.text = ScoreMgr.Instance.GetSingleCoin().ToString();
    }
}
