/*
 * Fires one beginner-guide prompt per trigger box, the first time a collider stays inside it. The
 * box's BoxType picks which NewComerGuideRootNode method runs, and some types only log. A
 * per-instance list of handled types stops the prompt from repeating while the collider lingers or
 * comes back.
 */
using UnityEngine;
using System.Collections.Generic;
public class DirectionGuide : MonoBehaviour
{
    public BoxType mBoxType;
    public enum BoxType
    {
       left,
       right,
       up,
       down,
       Item_left,
       Item_Right,
       TwoJump,
       Boss,
       ClearBuff,
       AfterEnd,
       End,
       SinkRoad,
       ClearLock,
    }
    /// <summary>
    /// Types this box has already handled. mBoxType is a single value, so the list holds one entry
    /// unless mBoxType is changed at runtime.
    /// </summary>
    private List<BoxType> doenum = new List<BoxType>();
    /// <summary>
    /// OnTriggerStay fires on every physics step, so without the list check the guide call would
    /// repeat on each step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        for (int i = 0; i < doenum.Count; i++)
        {
            if (doenum[i] == mBoxType)
                return;
        }
        doenum.Add(mBoxType);

        switch (mBoxType)
        {
            case BoxType.left:
                NewComerGuideRootNode.Instance.LeftGuide();
                break;
            case BoxType.right:
                NewComerGuideRootNode.Instance.RightGuide();
                break;
            case BoxType.up:
                NewComerGuideRootNode.Instance.UpGuide();
                break;
            case BoxType.down:
                NewComerGuideRootNode.Instance.DownGuide();
                break;
            case BoxType.Item_left:
               NewComerGuideRootNode.Instance.ItemLeft();
                Debug.Log("Item_left");
                break;
            case BoxType.Item_Right:
                NewComerGuideRootNode.Instance.ItemRight();
                Debug.Log("Item_right");
                break;
            case BoxType.TwoJump:
                Debug.Log("TwoJump");
                break;
            case BoxType.Boss:
                Debug.Log("Boss错误路径");
                break;
            case BoxType.ClearBuff:
                Debug.Log("ClearBuff");
                break;
            case BoxType.End:
                NewComerGuideRootNode.Instance.EndGuide();
                break;
            case BoxType.AfterEnd:
                    NewComerGuideRootNode.Instance.AfterEndGuide();
                break;
            case BoxType.SinkRoad:
                NewComerGuideRootNode.Instance.SinkRoadGuide();
                break;
            case BoxType.ClearLock:
                NewComerGuideRootNode.Instance.ClearDirectionLockVoid();
                break;
            // Every BoxType member has its own case, so this runs only for a value cast from an
            // int outside the enum.
            default:
                Debug.LogError("未检测到类型");
                break;
        }

    }
    void OnTriggerExit(Collider other)
    {
    }
}
