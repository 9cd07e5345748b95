/*
 * Adds the player last chosen in the room chat as a friend, then hides the player and friend tip
 * panels.
 */
using UnityEngine;

public class RoomAddFriends : MonoBehaviour
{
    void OnClick()
    {
        AdminTools.Instance.AddFriendId(RoomChatControl.Instance.m_User_id);
        if (RoomChatControl.Instance)
        {
            RoomChatControl.Instance.HidePlayerTips();
            RoomChatControl.Instance.HideFriendsTips();
        }
        
    }
}
