/*
 * On click, sends the input as a room message and resets the input label to a space.
 */
using UnityEngine;

public class RoomSend : MonoBehaviour
{
    void OnClick()
    {
        RoomChatControl.Instance.m_type = ChatType.ChatWorld;
        RoomChatControl.Instance.SendData();
        RoomChatControl.Instance.InPutValueNormal();

    }
}
