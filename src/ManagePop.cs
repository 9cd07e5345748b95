/*
 * Drives a user action dropdown of up to four buttons: add friend, check info, kick and give.
 * Awake records the buttons' designed positions as slots. OnEnable takes the target user id from
 * the parent AlterState. SetShowType shows the chosen subset, packs it into the lowest slots and
 * resizes the background to fit. KickUser reads the id back through GetUserId.
 */
using UnityEngine;

public class ManagePop : MonoBehaviour
{
    private GameObject m_AddFriendBtn;
    private GameObject m_CheckInfoBtn;
    private GameObject m_KickBtn;
    private GameObject m_GiveBtn;//赠送
    private int m_iUserId;
    private GameObject m_bg;
    /// <summary>
    /// Slot positions indexed from 0 upward; which button sits in a slot changes with the show
    /// type.
    /// </summary>
    private Vector3[] m_ShowTran = new Vector3[4] { new Vector3(), new Vector3(), new Vector3(), new Vector3() };

    void Awake()
    {
        Transform trans = transform.Find("AddFriend");
        m_AddFriendBtn = trans.gameObject;
        // Slots come from the editor layout: give is 0, CheckInfo 1, KickOut 2 and AddFriend 3.
        m_ShowTran[3] = trans.localPosition;

        trans = transform.Find("CheckInfo");
        m_ShowTran[1] = trans.localPosition;
        m_CheckInfoBtn = trans.gameObject;

        trans = transform.Find("KickOut");
        m_ShowTran[2] = trans.localPosition;
        m_KickBtn = trans.gameObject;

        //赠送
        trans = transform.Find("give");
        m_ShowTran[0] = trans.localPosition;
        m_GiveBtn = trans.gameObject;

        m_bg = transform.Find("Ingame").gameObject;
    }

    void OnEnable()
    {
        // Refreshed on every enable so the popup acts on the row it was opened from.
        m_iUserId = transform.parent.GetComponent<AlterState>().m_iFriendsId;
    }

    //添加好友，查看信息，踢出
    public void SetShowType(XialaType iType)
    {
        // Visible buttons fill slots 0 to n-1, with CheckInfo always in the highest. For example,
        // Check_Kick puts CheckInfo at 2, give at 1 and kick at 0. Unknown types change nothing.
        switch (iType)
        {
            case XialaType.All:
                ShowBg(4);
                m_CheckInfoBtn.transform.localPosition = m_ShowTran[3];
                m_AddFriendBtn.transform.localPosition = m_ShowTran[2];
                m_GiveBtn.transform.localPosition = m_ShowTran[1];
                m_KickBtn.transform.localPosition = m_ShowTran[0];
                m_AddFriendBtn.SetActive(true);
                m_GiveBtn.SetActive(true);
                m_CheckInfoBtn.SetActive(true);
                m_KickBtn.SetActive(true);
                break;
            case XialaType.Add_Check:
                ShowBg(3);
                m_CheckInfoBtn.transform.localPosition = m_ShowTran[2];
                m_AddFriendBtn.transform.localPosition = m_ShowTran[1];
                m_GiveBtn.transform.localPosition = m_ShowTran[0];
                m_AddFriendBtn.SetActive(true);
                m_CheckInfoBtn.SetActive(true);
                m_GiveBtn.SetActive(true);
                m_KickBtn.SetActive(false);
                break;
            case XialaType.Check_Kick:
                ShowBg(3);
                m_CheckInfoBtn.transform.localPosition = m_ShowTran[2];
                m_GiveBtn.transform.localPosition = m_ShowTran[1];
                m_KickBtn.transform.localPosition = m_ShowTran[0];
                m_CheckInfoBtn.SetActive(true);
                m_KickBtn.SetActive(true);
                m_GiveBtn.SetActive(true);
                m_AddFriendBtn.SetActive(false);
                break;
            case XialaType.Check:
                ShowBg(2);
                m_CheckInfoBtn.transform.localPosition = m_ShowTran[1];
                m_GiveBtn.transform.localPosition = m_ShowTran[0];
                m_CheckInfoBtn.SetActive(true);
                m_GiveBtn.SetActive(true);
                m_AddFriendBtn.SetActive(false);
                m_KickBtn.SetActive(false);
                break;
            case XialaType.Me:
                // Only CheckInfo stays visible, placed at slot 0.
                ShowBg(1);
                m_CheckInfoBtn.transform.localPosition = m_ShowTran[0];
                m_CheckInfoBtn.SetActive(true);
                m_GiveBtn.SetActive(false);
                m_AddFriendBtn.SetActive(false);
                m_KickBtn.SetActive(false);
                break;
            default:
                break;
        }
    }

    ///获取用户ID
    public int GetUserId()
    {
        return m_iUserId;
    }

    private void ShowBg(int num)
    {

        // Counts 1 to 4 pick the background offset and height: y 50, 80, 115, 147 with y-scale
        // 0.3, 0.6, 0.8, 1. Any other value leaves the background unchanged.
        if (num == 1)
        {
            m_bg.transform.localPosition = new Vector3(1, 50, 0);
            m_bg.transform.localScale = new Vector3(1, 0.3f, 1);
        }
        if (num == 2)
        {
            m_bg.transform.localPosition = new Vector3(1, 80, 0);
            m_bg.transform.localScale = new Vector3(1, 0.6f, 1);
        }
        if (num == 3)
        {
            m_bg.transform.localPosition = new Vector3(1, 115, 0);
            m_bg.transform.localScale = new Vector3(1, 0.8f, 1);
        }
        if (num == 4)
        {
            m_bg.transform.localPosition = new Vector3(1, 147, 0);
            m_bg.transform.localScale = new Vector3(1, 1f, 1);
        }
    }
}
