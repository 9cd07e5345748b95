/*
 * When enabled, writes ScoreMgr's single score to this UI Text, skipping it if no ScoreMgr exists.
 */
using UnityEngine;

public class ManageJinbi : MonoBehaviour
{
    public ManageJinbi()
    { }
    void OnEnable()
    {
        if (ScoreMgr.Instance)
        {
            GetComponent<UnityEngine.UI.Text>().text = "" + ScoreMgr.Instance.GetSingleScore();
        }
    }
}
