/*
 * On click, switches the room chat box back to normal input.
 */
using UnityEngine;

public class ChangeRoomChatNormalInput : MonoBehaviour {

    void OnClick()
    {
        RoomChatControl.Instance.ChangeToNormalInput();
    }
}
