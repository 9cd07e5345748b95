//金币和钻石购买面板
using UnityEngine;

public class GoldAndDiamondBuy : MonoBehaviour {

    public UILabel mLabelGold;
    public UILabel mLabelDiamond;

    void Start () {
        showGoldAndDiamondCount();
	}

    /// <summary>
    /// Fills both labels from the ScoreMgr totals on Start, capping the shown text, so 12000000
    /// gold shows as 9999999 and 1500000 diamonds as 999999.
    /// </summary>
    private void showGoldAndDiamondCount()
    {
        int diamondCount = ScoreMgr.Instance.GetTotalDaibi();
        int goldCount = ScoreMgr.Instance.GetTotalCoin();

        if (mLabelGold != null)
        {
            if (goldCount >= 9999999)
            {
                mLabelGold.text = string.Empty + 9999999;
            }
            else
            {
                mLabelGold.text = string.Empty + goldCount;
            }
        }

        if (mLabelDiamond != null)
        {
            if (diamondCount >= 999999)
            {
                mLabelDiamond.text = string.Empty + 999999;
            }
            else
            {
                mLabelDiamond.text = string.Empty + diamondCount;
            }

            // Writes the uncapped totals back to ScoreMgr; this only runs when the diamond label
            // is assigned.
            ScoreMgr.Instance.SetTotalCoin(goldCount);
            ScoreMgr.Instance.SetTotalDaibi(diamondCount);
        }
    }

	void Update () {
	}
}
