/*
 * Click hands the current LaBa message to the room chat controller for sending.
 */
using UnityEngine;

public class RoomLaBa : MonoBehaviour
{
    public void Click()
    {
        RoomChatControl.Instance.SendChatLaBaData();
	}
}
