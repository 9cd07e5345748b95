/*
 * Adds the player last chosen in the lobby chat as a friend, then hides both tip panels.
 */
using UnityEngine;

public class DaTingAddFriends : MonoBehaviour {

    public void Click()
    {
        AdminTools.Instance.AddFriendId(BiaoQingManage.Instance.m_User_id);
        if (BiaoQingManage.Instance)
        {
            BiaoQingManage.Instance.HidePlayerTips();
            BiaoQingManage.Instance.HideSelfTips();
        }
    }
}
