/*
 * Forwards show and hide requests for the player and friend info popups to the room chat
 * controller.
 */
using UnityEngine;

public class RoomShowChaKan : MonoBehaviour
{
    public void Hide()
    {
        RoomChatControl.Instance.HidePlayerTips();
    }

    public void Show()
    {
        RoomChatControl.Instance.ShowPlayerTips();
    }

    public void HideNoAddFriends()
    {
        RoomChatControl.Instance.HideFriendsTips();
    }

    public void ShowNoAddFriends()
    {
        RoomChatControl.Instance.ShowFriendsTips();
    }
}
