/*
 * 大厅聊天列表: the lobby's short list of world and private lines.
 * Its panel is made once (DaTingCtrl) and kept across screens, so it moves instead of closing:
 * the positions per screen come from the view, and far away means hidden.
 */
using UnityEngine;

public class UIChatListDaTingCtrl : MonoBehaviour
{
    public static UIChatListDaTingCtrl m_sInstance;

    public UIChatList m_pChatList;

    static readonly Vector3 m_FarAway = new Vector3(-100000, -1000, -1000);
    public Vector3 m_DaTingPosition = Vector3.zero;    //大厅位置

    void Awake()
    {
        m_sInstance = this;
        if (m_pChatList == null)
        {
            m_pChatList = GetComponentInChildren<UIChatList>();
        }
    }

    public void SetDaTingPosition()
    {
        transform.localPosition = m_DaTingPosition;
    }

    public void SetPositionFarAway()
    {
        transform.localPosition = m_FarAway;
    }
}
