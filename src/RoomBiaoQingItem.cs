/*
 * On click, sends this icon's sprite name to the room chat.
 */
using UnityEngine;

public class RoomBiaoQingItem : MonoBehaviour {

    public void Click()
    {
        RoomChatControl.Instance.ShowBiaoQing(GetComponent<UISprite>().spriteName);
    }
}
