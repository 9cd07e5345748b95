/*
 * Show and Hide swap the room chat's BiaoQingKu panel with its face object.
 */
using UnityEngine;

public class RoomShowBiaoQingKu : MonoBehaviour
{
    public void Show()
    {
        RoomChatControl.Instance.TipShowBiaoQingKu();
    }

    public void Hide()
    {
        RoomChatControl.Instance.TipHideBiaoQingKu();
    }
}
