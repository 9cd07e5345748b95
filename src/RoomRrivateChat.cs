/*
 * Switches the room chat to private mode, writes the selected user's name into the input label,
 * and closes both info popups.
 */
using UnityEngine;

public class RoomRrivateChat : MonoBehaviour 
{
	public void Click()
    {
        RoomChatControl.Instance.m_type = ChatType.ChatPrivate;
        RoomChatControl.Instance.ChangeToSiLiao();
        RoomChatControl.Instance.ShowPalyerNameInInput();
        if(RoomChatControl.Instance)
        {
            RoomChatControl.Instance.HidePlayerTips();
            RoomChatControl.Instance.HideFriendsTips();
        }
	}
}
