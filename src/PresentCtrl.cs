/*
 * Controls the gift window. Start hides the friend list and confirm frame, wires the buttons and
 * shows the diamond and credit totals. Send either opens the friend list, whose rows call
 * ShowSureFrame, or goes straight to the confirm frame when PresentData was set for a given
 * player. Sure sends gamelogic.gift.send built from PresentData. CallBack, registered only while
 * the window is enabled, shows a tip for the result and updates balances.
 */
using UnityEngine;

public class PresentCtrl : MonoBehaviour
{
    public static PresentCtrl Instance;
    public GameObject Send;

    public GameObject List;

    public GameObject SureFrame;

    public GameObject Exit;

    public UIInput Input;
    public GameObject Label;

    public UILabel show_Name;
    public UISprite show_Texture;
    public UISprite show_Currency;
    public UILabel show_Price;

    public UISprite sure_Currency;
    public UILabel sure_Price;
    public UILabel sure_Name;
    public UILabel FriendName;



    public GameObject Sure;
    public GameObject Cancle;

    public UILabel Diamond;
    public UILabel Credit;



    void Awake()
    {
        Instance = this;
    }

    void OnDisable()
    {
        // Matches the add in OnEnable, so replies that arrive while the window is disabled are not
        // handled here.
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.gift.send", CallBack);
    }

    void OnEnable()
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.gift.send", CallBack);
    }

    // Use this for initialization
    void Start()
    {
        List.SetActive(false);
        SureFrame.SetActive(false);
        UIEventListener.Get(Send).onClick = SendCB;
        UIEventListener.Get(Sure).onClick = SureCB;
        UIEventListener.Get(Cancle).onClick = CancleCB;
        UIEventListener.Get(Exit).onClick = ExitCB;
        UIEventListener.Get(Input.gameObject).onClick = InputCB;
        int d = ScoreMgr.Instance.GetTotalDaibi();
        int c = ScoreMgr.Instance.GetTotalCredit();
        SetDiamondShow(d);
        SetCreditShow(c);
    }

    void SendCB(GameObject o)
    {
        // curItem tests false when no gift is selected; a tip is shown and nothing opens.
        if (!PresentData.Instance.curItem)
        {
            NoticeWindowsController.Instance.ShowTips("未选择礼物！");
            return;
        }
        if (!PresentData.Instance.IsFromOther)
        {
            List.SetActive(true);
            SetShowFrame(PresentData.Instance.curItem);
        }
        else
        {
            SureFrame.SetActive(true);
            SetSureFrame(PresentData.Instance.curItem, PresentData.Instance.curFriendName);
            // A typed message replaces SendMsg only when non-empty; otherwise the default set by
            // PresentData.Init stays.
            if (Input.value != string.Empty)
            {
                PresentData.Instance.SendMsg = Input.value;
            }
        }
    }

    void SureCB(GameObject o)
    {
        SureFrame.SetActive(false);
        SendNet();

    }

    void SendNet()
    {
        // Payload holds the gift's ID and network type from the selected item, plus the receiver
        // ID and message from PresentData; the loading mark stays until CallBack hides it.
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("id", PresentData.Instance.curItem.Onepresent.ID);
        j.AddField("type", PresentData.Instance.curItem.Onepresent.NetType);
        j.AddField("to_user_id", PresentData.Instance.curSendId);
        j.AddField("content", PresentData.Instance.SendMsg);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.gift.send", j);
        UIMgr.Instance.ShowNetLoading();
    }

    void CallBack(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        // A reply without a result field only hides the loading mark.
        if (j.HasField("result"))
        {
            // Result 0 is success; codes 2, 3 and 4 each show their own tip, and any other code
            // shows one more tip.
            int res = j.GetField("result").n;
            Debug.Log(res);
            if (res == 0)
            {
                NoticeWindowsController.Instance.ShowTips("赠送成功！");

                // Balances fall back to the local totals when the reply omits them; SetDiamondShow
                // and SetCreditShow also write them back into ScoreMgr.
                int c = ScoreMgr.Instance.GetTotalCredit();
                int d = ScoreMgr.Instance.GetTotalDaibi();
                if (j.HasField("diamond"))
                {
                    d = j.GetField("diamond").n;
                }
                if (j.HasField("credit"))
                {
                    c = j.GetField("credit").n;
                }
                SetCreditShow(c);
                SetDiamondShow(d);
                MoneyControl.Instance.SetZhuanShiShow(d);

                // Only in ITEM_MODE is the gift broadcast to room chat and the window closed with
                // PresentData reset; in other modes the window stays open with the same selection.
                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                {
                    RoomChatControl.Instance.SendBroadCast(PresentData.Instance.curSendId, PresentData.Instance.ItemName);
                    UIMgr.Instance.HideUI(UIMgr.UIType.Present);
                    PresentData.Instance.Init();
                }
            }
            else if (res == 2)
            {
                NoticeWindowsController.Instance.ShowTips("钻石不足！");
            }
            else if (res == 3)
            {
                NoticeWindowsController.Instance.ShowTips("金币不足！");
            }
            else if (res == 4)
            {
                NoticeWindowsController.Instance.ShowTips("豆豆不足！");
            }
            else
            {
                NoticeWindowsController.Instance.ShowTips("赠送失败！");
            }
        }
    }

    void CancleCB(GameObject o)
    {
        SureFrame.SetActive(false);

    }

    void ExitCB(GameObject o)
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.Present);
        // Init clears the selection, receiver and message, so the next opening starts fresh.
        PresentData.Instance.Init();
    }

    void InputCB(GameObject o)
    {
        Label.SetActive(false);
        // Tapping the input hides Label and fills the field with the current message, the default
        // on first use.
        Input.value = PresentData.Instance.SendMsg;
    }
    /// <summary>
    /// Called from a friend row after PresentData holds that row's name and ID; it mirrors the
    /// IsFromOther branch of SendCB.
    /// </summary>
    public void ShowSureFrame()
    {
        SureFrame.SetActive(true);
        SetSureFrame(PresentData.Instance.curItem, PresentData.Instance.curFriendName);
        if (Input.value != string.Empty)
        {
            PresentData.Instance.SendMsg = Input.value;
        }
    }
    public void SetShowFrame(PresentItem item)
    {
        show_Texture.atlas = item.Texture.atlas;
        show_Texture.spriteName = item.Texture.spriteName;
        show_Texture.SetDimensions(item.Texture.width, item.Texture.height);
        show_Name.text = item.Name.text;
        show_Currency.spriteName = item.Currency.spriteName;
        show_Currency.SetDimensions(item.Currency.width, item.Currency.height);
        show_Price.text = item.Price.text;
    }

    public void SetSureFrame(PresentItem item, string name)
    {
        sure_Name.text = item.Name.text;
        sure_Currency.spriteName = item.Currency.spriteName;
        sure_Currency.SetDimensions(item.Currency.width, item.Currency.height);
        sure_Price.text = item.Price.text;
        FriendName.text = name;
    }

    public void SetDiamondShow(int dia)
    {
        // Display caps at 999999 while the true value is stored: 1250000 shows 999999 but ScoreMgr
        // gets 1250000.
        if (dia >= 999999)
        {
            Diamond.text = "" + 999999;
        }
        else
        {
            Diamond.text = "" + dia;
        }
        ScoreMgr.Instance.SetTotalDaibi(dia);
    }

    public void SetCreditShow(int cre)
    {
        if (cre >= 999999)
        {
            Credit.text = "" + 999999;
        }
        else
        {
            Credit.text = "" + cre;
        }
        ScoreMgr.Instance.SetTotalCredit(cre);
    }
}
