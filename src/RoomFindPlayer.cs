/*
 * On click, has the room chat find the line under the last recorded mouse-down position.
 */
using UnityEngine;

public class RoomFindPlayer : MonoBehaviour {

    public void OnClick()
    {
        RoomChatControl.Instance.GetUserInfo(RoomChatControl.Instance.PressMousePosition);
    }
}
