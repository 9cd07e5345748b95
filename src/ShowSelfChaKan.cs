/*
 * Show calls BiaoQingManage.ShowFriendsTips, while Hide calls BiaoQingManage.HideSelfTips.
 */
using UnityEngine;

public class ShowSelfChaKan : MonoBehaviour
{
    public void Hide()
    {
        BiaoQingManage.Instance.HideSelfTips();
    }

    public void Show()
    {
        BiaoQingManage.Instance.ShowFriendsTips();
    }
}
