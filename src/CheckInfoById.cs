/*
 * Takes a user id from the parent's ManagePop, requests that user's info, flagged true when it is
 * the local player, then hides the parent.
 */
using UnityEngine;

public class CheckInfoById : MonoBehaviour {

    private int m_iFriend;

    public void CheckUserInfoById()
    {
        m_iFriend = transform.parent.GetComponent<ManagePop>().GetUserId();
        if (m_iFriend == MainPlayerController.Instance.m_iUserId)
        {
            RoleMsgNet.Instance.GetInfoList(m_iFriend, true);
        }
        else
        {
            RoleMsgNet.Instance.GetInfoList(m_iFriend, false);
        }
        // Deactivating the parent also deactivates this child object.
        transform.parent.gameObject.SetActive(false);
    }
}
