/*
 * On Awake, asks the ScoreMgr instance to judge, if one exists.
 */
using UnityEngine;

public class JudgeScore : MonoBehaviour {
    void Awake()
    {
        if (ScoreMgr.Instance)
            ScoreMgr.Instance.Judge();
    }
}
