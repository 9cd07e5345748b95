/*
 * 发送邀请请求
 */

using UnityEngine;

public class SendInviteRequest : MonoBehaviour
{
    private SetInviteInfo m_InviteScroll;

    void Start()
    {
        // The SetInviteInfo row sits two levels up and supplies the friend id.
        m_InviteScroll = transform.parent.parent.GetComponent<SetInviteInfo>();
    }

    public void InviteRuquest()
    {
        // Sends the friend id with the current real room id, then swaps the row and button sprites
        // and disables this button so the invite isn't sent twice.
        AdminTools.Instance.SentInviteRequest(m_InviteScroll.m_iFriendsId, CheckEnv.Instance.m_RealRoomId);

        transform.parent.GetComponent<UISprite>().spriteName = "img_wenzi_01";
        transform.FindChild("button").GetComponent<UISprite>().spriteName = "butt_anniu_08";
        GetComponent<UIButton>().enabled = false;

    }
}
