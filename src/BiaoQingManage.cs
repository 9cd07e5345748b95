/*
 * The lobby chat panel (聊天界面), twin of RoomChatControl in the room. It sends world and private
 * lines (gamelogic.chat.world / gamelogic.chat.private) and horns through ChatManage, whose handlers
 * put what comes back into the chat lists; it switches between the general (综合) and private (私聊)
 * pages, inserts emoticons, and shows the player tips for a line picked in the list. Sends are held
 * back for ChatManage.m_LimiteTimeSiLiao seconds by GameClock's private-chat timer.
 */
using UnityEngine;

public class BiaoQingManage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last chat panel to wake is the one other code reaches.
    /// </summary>
    public static BiaoQingManage Instance;

    public GameObject m_BiaoQingKu;
    public GameObject m_gFace;

    public UIInput m_Input;
    public ChatType m_type = ChatType.ChatWorld;
    public ChatPage m_eChatPage = ChatPage.WorldChatPage;
    public UILabel m_InPutTextLable;

    //查看玩家信息
    public GameObject m_ChaKanObj;
    //查看好友/自己信息
    public GameObject m_ChaKanFriends;

    //喇叭显示
    public UILabel m_LaBaLabel;

    //私聊角标
    public GameObject m_SiLiaoJiaoBiao;
    public UILabel m_SiLiaoJiaoBiaoLabel;

    public string m_UserName = string.Empty;
    public int m_User_id = 0;
    public string m_Data = string.Empty;

    public GameObject m_Tips;
    public UILabel m_TipsLable;

    /// <summary>
    /// Filled by TakeInput with the line being sent and read right after by the world and private
    /// send methods.
    /// </summary>
    public string text;

    /// <summary>
    /// Recorded by OnGUI in GUI coordinates, with y counted from the top of the screen.
    /// </summary>
    public Vector2 PressMousePosition;

    public string m_LastWords;

    /// <summary>
    /// The flag and timer drive Update, which hides the tip bubble after a little over one second.
    /// </summary>
    private bool m_IsTipsUp = false;
    public float m_TipsUpTime;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (m_Input.label != null)
        {
            m_Input.label.maxLineCount = 1;
        }
        // A negative horn count is shown as 0 with a shortage tip (ShowLaBaNum).
        ShowLaBaNum(ChatManage.Instance.GetLaBaNum());

        // the chat lists live on their own panels
        DaTingCtrl.m_sInstance.Init();
        // Opens on the general page, which also hides both tip panels and resets the input label.
        ChangeToZongHe();

        //聊天记录
        if (UIChatListCtrl.m_sInstance && UIChatListCtrl.m_sInstance.m_pChatList != null && UIChatListCtrl.m_sInstance.m_pChatList.getParaph().size == 0)
        {
            MyNet.SocketClient.Instance.RequestAsyn("gamelogic.chat.getWorld", (JSONObject)null);
        }
    }

    void OnDisable()
    {
        if (UIChatListCtrl.m_sInstance)
        {
            // The lists sit on their own panels and stay visible unless moved away when this panel
            // is disabled.
            UIChatListCtrl.m_sInstance.SetPositionFarAway();
        }
        if (UIChatListPrivateCtrl.m_sInstance)
        {
            UIChatListPrivateCtrl.m_sInstance.SetPositionFarAway();
        }
    }

    void OnGUI()
    {
        //obtain mouse position
        if (Event.current.type == EventType.MouseDown)
        {
            PressMousePosition = Event.current.mousePosition;
        }
    }

    public void SendData()
    {
        switch (m_type)
        {
            case ChatType.ChatWorld:
                SendWorldData();
                break;
            case ChatType.ChatPrivate:
                SendChatPrivateData();
                break;
            case ChatType.ChatLaBa:
                // Horns are sent by ChatManage and skip TakeInput and the send wait kept here.
                ChatManage.Instance.SendChatLaBaData(LaBaWho.Normal);
                break;
            default:
                break;
        }
    }

    // takes the typed line into text, unless it is empty or the last line was too recent (then the wait is shown)
    bool TakeInput()
    {
        text = m_Input.value;
        // The empty check comes first, so an empty line never shows the wait tip.
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        // While the wait runs, the typed line stays in the input so it can be sent later.
        if (IsLimiteTime())
        {
            ShowLimiteTimeTips();
            return false;
        }
        m_LastWords = text;
        m_Input.value = string.Empty;
        m_Input.isSelected = false;
        return true;
    }

    //综合
    public void SendWorldData()
    {
        if (!TakeInput())
        {
            return;
        }
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("content", text);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.chat.world", data);
        StartRecordTime();
    }

    //私聊
    public void SendChatPrivateData()
    {
        // Without a picked user (m_User_id 0) nothing is sent and the typed line is kept.
        if (m_User_id == 0 || !TakeInput())
        {
            return;
        }
        // names the target in the echo of this line
        ChatManage.Instance.m_PrivatePlayerName = m_UserName;
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("user_id", m_User_id);
        data.AddField("content", text);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.chat.private", data);
        StartRecordTime();
    }

    public void InPutValueNormal()
    {
        if (m_InPutTextLable)
        {
            m_InPutTextLable.text = " ";
        }
    }

    //显示私聊名字
    public void ShowPlayerNameInInput()
    {
        if (m_InPutTextLable)
        {
            m_InPutTextLable.text = "To " + m_UserName;
        }
    }

    //综合页
    public void ChangeToZongHe()
    {
        m_eChatPage = ChatPage.WorldChatPage;
        if (UIChatListCtrl.m_sInstance)
        {
            UIChatListCtrl.m_sInstance.SetMainChatPosition();
        }
        if (UIChatListPrivateCtrl.m_sInstance)
        {
            UIChatListPrivateCtrl.m_sInstance.SetPositionFarAway();
        }
        HidePlayerTips();
        HideSelfTips();
        InPutValueNormal();
    }

    //私聊页
    public void ChangeToSiLiao()
    {
        m_eChatPage = ChatPage.PrivateChatPage;
        if (UIChatListPrivateCtrl.m_sInstance)
        {
            UIChatListPrivateCtrl.m_sInstance.SetMainChatPosition();
        }
        if (UIChatListCtrl.m_sInstance)
        {
            UIChatListCtrl.m_sInstance.SetPositionFarAway();
        }
        // Opening the private page marks all private lines read and hides the badge.
        ChatManage.Instance.m_SiLiaoWeiduNum = 0;
        SetSiLiaoJiaoBiao(0);
        HidePlayerTips();
    }

    //私聊未读角标
    public void SetSiLiaoJiaoBiao(int num)
    {
        if (m_SiLiaoJiaoBiao)
        {
            // The badge shows only for counts above 0; the label still gets the number.
            m_SiLiaoJiaoBiao.SetActive(num > 0);
        }
        if (m_SiLiaoJiaoBiaoLabel)
        {
            m_SiLiaoJiaoBiaoLabel.text = "" + num;
        }
    }

    //关闭聊天
    public void ClearChat()
    {
        m_Input.value = string.Empty;
        HideTips();
        HidePlayerTips();
        HideSelfTips();
        TipHideBiaoQingKu();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
    }

    //显示小喇叭数量
    public void ShowLaBaNum(int Num)
    {
        if (m_LaBaLabel != null)
        {
            m_LaBaLabel.text = "" + Num;

            // The label is written first, then overwritten with 0 when the count is negative.
            if (Num < 0)
            {
                m_LaBaLabel.text = "" + 0;
                ShowTips("道具不足");
            }
        }
    }

    //提示气泡
    public void ShowTips(string text)
    {
        if (m_Tips != null && m_TipsLable != null)
        {
            m_Tips.SetActive(true);
            m_TipsLable.text = text;
            // Update's one-second countdown is not reset here; m_IsTipsUp only starts it counting.
            m_IsTipsUp = true;
        }
    }

    public void HideTips()
    {
        if (m_Tips)
        {
            m_Tips.SetActive(false);
        }
    }

    //显示 or 隐藏 表情包
    public void ShowBiaoQing(string BiaoQingName)
    {
        string inputValue = m_Input.value;
        // The emoticon is appended in braces: "hi" with "smile" becomes "hi{smile}".
        m_Input.value = inputValue + "{" + BiaoQingName + "}";
        m_Input.UpdateLabel();
        TipHideBiaoQingKu();
    }

    public void TipHideBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
            m_BiaoQingKu.SetActive(false);
        }
        if (m_gFace)
        {
            m_gFace.SetActive(true);
        }
    }

    public void TipShowBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
            m_BiaoQingKu.SetActive(true);
        }
        if (m_gFace)
        {
            m_gFace.SetActive(false);
        }
    }

    //显示 or 隐藏 查看玩家信息
    public void ShowPlayerTips()
    {
        if (m_ChaKanObj)
        {
            m_ChaKanObj.SetActive(true);
        }
    }

    public void HidePlayerTips()
    {
        if (m_ChaKanObj)
        {
            m_ChaKanObj.SetActive(false);
        }
    }

    public void ShowFriendsTips()
    {
        if (m_ChaKanFriends)
        {
            m_ChaKanFriends.SetActive(true);
        }
    }

    public void HideSelfTips()
    {
        if (m_ChaKanFriends)
        {
            m_ChaKanFriends.SetActive(false);
        }
    }

    //val vector2 data   select user
    public void GetUserInfo(Vector2 PressMousePosition)
    {
        UIChatList uiChatList = null;
        if (m_eChatPage == ChatPage.PrivateChatPage)
        {
            // The list searched follows the page in front, so a pick only hits lines shown on that
            // page.
            if (UIChatListPrivateCtrl.m_sInstance) uiChatList = UIChatListPrivateCtrl.m_sInstance.m_pChatList;
        }
        else if (UIChatListCtrl.m_sInstance)
        {
            uiChatList = UIChatListCtrl.m_sInstance.m_pChatList;
        }
        if (uiChatList == null)
        {
            return;
        }

        // The line under the press position is looked up in the list; the result carries the
        // speaker's id, name and text.
        UIChatList.Paragraph item = uiChatList.getSelectedItem(PressMousePosition, 927);
        // system lines carry no user
        if (item == null || item.user_id == 0)
        {
            return;
        }
        //is self
        if (item.user_id == MainPlayerController.Instance.m_iUserId)
        {
            RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
            return;
        }

        // Friends get the friend tips panel; anyone else gets the player tips panel.
        if (AdminTools.Instance.IsInFriendList(item.user_id))
        {
            ShowFriendsTips();
        }
        else
        {
            ShowPlayerTips();
        }
        // Kept for SendChatPrivateData and ShowPlayerNameInInput, which use this user as the
        // private target.
        m_User_id = item.user_id;
        m_Data = item.text;
        m_UserName = item.userName;
    }

    bool IsLimiteTime()
    {
        // Without a GameClock there is never a wait; with one, its m_IsSiLiaoStartTime flag
        // decides.
        return GameClock.Instance != null && GameClock.Instance.m_IsSiLiaoStartTime;
    }

    void StartRecordTime()
    {
        if (GameClock.Instance != null)
        {
            // Sets GameClock's m_IsSiLiaoClicked after each send; IsLimiteTime then reads
            // GameClock's m_IsSiLiaoStartTime.
            GameClock.Instance.m_IsSiLiaoClicked = true;
        }
    }

    void ShowLimiteTimeTips()
    {
        // The seconds left are rounded up: with a limit of 10 and 3.2 elapsed, CeilToInt(6.8)
        // shows 7, in red.
        ShowTips(QColor.Red + Mathf.CeilToInt(ChatManage.Instance.m_LimiteTimeSiLiao - GameClock.Instance.m_SiLiaoStartTime) + "秒内不可发送");
    }

    void Update()
    {
        if (m_IsTipsUp)
        {
            m_TipsUpTime += Time.deltaTime;
            // Once past one second the bubble is hidden and the timer and flag reset for the next
            // tip.
            if (m_TipsUpTime > 1)
            {
                HideTips();
                m_TipsUpTime = 0f;
                m_IsTipsUp = false;
            }
        }
    }
}
