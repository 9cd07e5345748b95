/*
 * Show and Hide go to BiaoQingManage's BiaoQingKu panel methods rather than to the room chat.
 */
using UnityEngine;

public class ShowBiaoQingKu : MonoBehaviour
{
    public void Show()
    {
        BiaoQingManage.Instance.TipShowBiaoQingKu();
    }

    public void Hide()
    {
        BiaoQingManage.Instance.TipHideBiaoQingKu();
    }
}
