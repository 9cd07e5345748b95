/*
 * Turns a click on a player into a private chat: switches to the private page, puts the name in
 * the input and hides both tip panels.
 */
using UnityEngine;

public class PrivateChat : MonoBehaviour {
    public void Click()
    {
        BiaoQingManage.Instance.m_type = ChatType.ChatPrivate;
        BiaoQingManage.Instance.ChangeToSiLiao();
        BiaoQingManage.Instance.ShowPlayerNameInInput();
        if (BiaoQingManage.Instance)
        {
            BiaoQingManage.Instance.HidePlayerTips();
            BiaoQingManage.Instance.HideSelfTips();
        }
    }
}
