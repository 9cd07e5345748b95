/*
 * OnClick reloads the horn count for shop ID 500 from the local table into both displays; Click
 * repositions the chat box.
 */
using UnityEngine;

public class DaTingChat : MonoBehaviour {
    void OnClick()
    {
        int goodsID = 500;
        int iPropsNum = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(goodsID);
        ChatManage.Instance.SetLaBaNum(iPropsNum);
    }


    /// <summary>
    /// 设置聊天框大小按钮
    /// </summary>
    public void Click()
    {
        UILaBa.Instance.SetChatPosition();
    }
}
