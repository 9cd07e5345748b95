/*
 * On click, switches the room chat box to horn input.
 */
using UnityEngine;

public class ChangeRoomChatLaBaInput : MonoBehaviour {
    void OnClick()
    {
        RoomChatControl.Instance.ChangeToLaBaInput();
    }
}
