/*
 * Clicking a friend entry makes that friend the chat target, opens the note page and reloads its
 * history if the page control exists.
 */
using UnityEngine;

/// <summary>
/// SmallPaper中朋友列表中的item
/// </summary>
public class SmallPaperDetail : MonoBehaviour
{
    public PaperItem item;
    void OnClick()
    {        
        // The target must be set before ShowHistory runs, because ShowHistory reads it back from
        // ChatManage.
        ChatManage.Instance.SetChatPage(item.user_id, item.nick_name);
        UIMgr.Instance.ShowUI(UIMgr.UIType.XiaoZhiTiao);
        if (SmallPaperControl.m_Instance)
        {
            SmallPaperControl.m_Instance.ShowHistory();
        }
    }
}
