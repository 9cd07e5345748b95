/*
 * Shows ScoreMgr's total score on this object's UILabel once, at Start, if ScoreMgr exists.
 */
using UnityEngine;

public class GetHighsetScore : MonoBehaviour {
    void Start()
    {
        if(ScoreMgr.Instance)
         GetComponent<UILabel>().text = ScoreMgr.Instance.GetTotalScore().ToString();
    }
}
