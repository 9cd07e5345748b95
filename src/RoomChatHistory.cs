/*
 * On click, refills the room chat input with the last accepted message.
 */
using UnityEngine;

public class RoomChatHistory : MonoBehaviour
{
    void OnClick()
    {
        RoomChatControl.Instance.SendLastChat();
    }
}
