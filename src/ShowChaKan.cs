/*
 * Show and Hide of the player info popup are forwarded to BiaoQingManage.
 */
using UnityEngine;

public class ShowChaKan : MonoBehaviour
{
    public void Hide()
    {
        BiaoQingManage.Instance.HidePlayerTips();
    }

    public void Show()
    {
        BiaoQingManage.Instance.ShowPlayerTips();
    }
}
