/*
 * Holds gift data: OnePresent describes one gift, and the PresentData singleton carries the
 * current gift, receiver, message and whether the window was opened for a given player, shared
 * across the gift UI.
 */
using UnityEngine;

public class OnePresent
{
    public int ID;
    public string Name;
    public string Icon;
    public int Currency;
    public int Price;
    public string Description;
    public PresentGrid.PresentGridType type;
    public int NetType;
    public string Atlas;
}

class PresentData
{
    private static PresentData Data_instance;
    public PresentItem curItem;
    public int curSendId;
    public string curFriendName;
    public string ItemName;
    public string SendMsg;
    public bool IsFromOther;

    public PresentData()
    {
        Init();
    }

    public static PresentData Instance
    {
        get
        {
            if (Data_instance == null)
            {
                Data_instance = new PresentData();
            }
            return Data_instance;
        }
    }

    public void Init()
    {
        curItem = new PresentItem();
        curSendId = 0;
        ItemName = string.Empty;
        curFriendName = string.Empty;
        // Init runs from the constructor and again on exit or item-mode send, restoring this
        // default message.
        SendMsg = "我的心意你最懂！";
        IsFromOther = false;
    }

    public void ChangeToPresent(int id, string name)
    {
        // The receiver is set before the window opens; IsFromOther then makes Send skip the friend
        // list.
        curSendId = id;
        curFriendName = name;
        UIMgr.Instance.ShowUI(UIMgr.UIType.Present);
        IsFromOther = true;
    }
}
