/*
 * When enabled, writes ScoreMgr's total to this UILabel, skipping it if no ScoreMgr exists.
 */
using UnityEngine;

public class ManageDaiJinbi : MonoBehaviour
{
    public ManageDaiJinbi()
    { }
    void OnEnable()
    {
        if (ScoreMgr.Instance)
        {
            GetComponent<UILabel>().text = "" + ScoreMgr.Instance.GetTotalDaibi();
        }
    }
}
