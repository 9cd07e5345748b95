/*
 * Handles player info actions: opening the host's info panel, requesting a row player's info, and
 * searching by a typed user id with a not-found hint.
 */
using UnityEngine;
using System.Collections;

public class ShowUserInfo : MonoBehaviour
{
    public GameObject mineID;//只在好友界面有
    int hostid;


    void Awake()
    {
        if (mineID!= null)
        {
            mineID.GetComponent<UILabel>().text = MainPlayerController.Instance.m_iUserId.ToString();
        }
    }

    public void CheckUserInfoByHost()
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.TiChuRoom);

        if (UIMgr.Instance.panels[35] != null)
        {
            UIMgr.Instance.panels[35].SetActive(true);
        }
    }

    public void CheckUserInfoById()
    {
        // The parent object must carry a ChangeTabButton, since its friend id is the player looked
        // up.
        int iUserId = transform.parent.GetComponent<ChangeTabButton>().m_iFriendsId;
        RoleMsgNet.Instance.GetInfoList(iUserId,false);
    }

    public void Findfriend()
    {
        int iUserId;
        // Non-numeric input is ignored and no request is sent.
        if (!int.TryParse(transform.GetComponentInChildren<UIInput>().label.text, out iUserId))
        {
            return;
        }

        bool isSelf = false;
        if (iUserId == MainPlayerController.Instance.m_iUserId)
        {
            isSelf = true;
        }

        RoleMsgNet.Instance.GetInfoList(iUserId,isSelf);
        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("waitshow");
    }
    /// <summary>
    /// Waits 0.5 s rather than a reply callback, then reads IsFindFriend to show or hide the nofind
    /// hint, and hides the hint again 2 s later.
    /// </summary>
    IEnumerator waitshow()
    {
        yield return new WaitForSeconds(0.5f);
        if (RoleMsgNet.Instance.IsFindFriend == false)
        {
            transform.FindChild("nofind").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("nofind").gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(2.0f);
        transform.FindChild("nofind").gameObject.SetActive(false);
    }
}
