/*
 * The shape the three chat list panels share (UIChatListCtrl, UIChatListDaTingCtrl, UIChatListPrivateCtrl).
 * Each panel is made once (DaTingCtrl) and kept across screens, so it moves instead of closing:
 * the positions per screen come from the view, and far away means hidden.
 */
using UnityEngine;

public class UIChatListPanelCtrl : MonoBehaviour
{
    public UIChatList m_pChatList;

    protected static readonly Vector3 m_FarAway = new Vector3(-100000, -1000, -1000);
    public Vector3 m_DaTingPosition = m_FarAway;       //大厅位置(大厅不显示)
    public Vector3 m_MainChatPosition = Vector3.zero;  //聊天界面位置

    protected virtual void Awake()
    {
        if (m_pChatList == null)
        {
            m_pChatList = GetComponentInChildren<UIChatList>();
        }
    }

    public void SetDaTingPosition()
    {
        transform.localPosition = m_DaTingPosition;
    }

    public void SetMainChatPosition()
    {
        transform.localPosition = m_MainChatPosition;
    }

    public void SetPositionFarAway()
    {
        transform.localPosition = m_FarAway;
    }
}
