/*
 * 大厅聊天列表: the lobby's short list of world and private lines (UIChatListPanelCtrl), shown in the lobby.
 */
using UnityEngine;

public class UIChatListDaTingCtrl : UIChatListPanelCtrl
{
    public static UIChatListDaTingCtrl m_sInstance;

    public UIChatListDaTingCtrl()
    {
        m_DaTingPosition = Vector3.zero;    //大厅位置
    }

    protected override void Awake()
    {
        m_sInstance = this;
        base.Awake();
    }
}
