/*
 * On click, blacklists the selected chat user unless that user is the local player, then closes
 * both info popups.
 */
using UnityEngine;

public class RoomChataddBlack : MonoBehaviour 
{
	void OnClick()
    {
        if (RoomChatControl.Instance.m_User_id != RoomChatControl.Instance.m_iUserId)
        {
            AdminTools.Instance.AddPeopleToBlackList(RoomChatControl.Instance.m_User_id);
            if (RoomChatControl.Instance)
            {
                RoomChatControl.Instance.HidePlayerTips();
                RoomChatControl.Instance.HideFriendsTips();
            }
        }
	}
}
