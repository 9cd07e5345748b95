/*
 * Click closes the room chat's tip bubble before its timer does.
 */
using UnityEngine;

public class RoomTipsQueDing : MonoBehaviour 
{
    public void Click()
    {
        RoomChatControl.Instance.HideTips();
    }
}
