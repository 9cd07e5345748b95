/*
 * Runs the private-note chat page for the player currently chosen in ChatManage. ShowHistory fills
 * the chat view from the saved note file. SendData shows a typed message in the view at once and
 * sends it to the server. ReceiveChat, registered in Start for the sendChat reply, records each
 * confirmed message with its server index and local time in four parallel lists. ClosePaper hides
 * the page and, only if a reply was confirmed since the page was last enabled, passes those lists
 * to SmallPaperFileCtrl to be saved. Emoticons are inserted as {name} tokens, and tips hide
 * themselves after about a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmallPaperControl : MonoBehaviour
{
    public static SmallPaperControl m_Instance;
    public GameObject m_BiaoQingKu;
    public string m_UserName = string.Empty;
    public string m_Data = string.Empty;
    public string m_BiaoQingName;
    public UIInput m_Input;
    public UIChatView m_PaperTextList;  // 聊天窗口
    public UILabel m_LabelUserName;
    public GameObject m_Tips;
    public UILabel m_TipsLable;
    public string text;
    public string m_LastWords;
    public int m_iUserId;// 主角的ID
    public string m_iUserName;// 主角的名字

    // 存储数据
    List<int> m_sWordsIndexId = new List<int>();
    /// <summary>
    /// These lists grow together in ReceiveChat, so position k in each one describes the same
    /// confirmed message. They must stay the same length for FormatJson.
    /// </summary>
    List<string> m_sWords = new List<string>();
    List<string> m_sWordsTime1 = new List<string>();
    List<string> m_sWordsTime2 = new List<string>();
    bool m_IsTipsUp;
    float m_TipsUpTime;
    /// <summary>
    /// OnEnable clears this flag and a confirmed reply sets it. ClosePaper saves only when it is
    /// true.
    /// </summary>
    bool isSend = false; // 发送则更新数据
    void OnEnable()
    {
        int playerId = ChatManage.Instance.GetPagePlayerId();
        string playerName = ChatManage.Instance.GetPagePalyerName();
        // A player ID of 0 leaves the name label unchanged.
        if (playerId != 0)
        {
            if (m_LabelUserName)
                m_LabelUserName.text = playerName;
        }
        isSend = false;
    }

    public void ShowHistory()
    {
        // 清除
        m_PaperTextList.Clear();
        int playerId = ChatManage.Instance.GetPagePlayerId();
        string playerName = ChatManage.Instance.GetPagePalyerName();

        // 读档
        if (playerId != 0)
        {
            List<PaperFile> courier = new List<PaperFile>();
            // Entries whose content is null are skipped below.
            courier = SmallPaperFileCtrl.Instance.ReadFile(playerId);
            foreach (PaperFile pf in courier)
            {
                int userID = pf.m_SendUserID;
                string wordContent = pf.m_Content;
                string nickname = pf.nick_name;
                string avatarName ="img_touxiang_0"+pf.avatar_id;
				// The date and time parts are joined with no separator, the same way SendData
				// builds new lines.
				string	timed =pf.m_Time1 +pf.m_Time2;
                if (wordContent != null)
                {
                    // Side 0 holds lines sent by the chat partner and side 1 holds everything
                    // else, which is the side SendData uses for the local player's own lines.
                    if (userID == playerId)
                    {
                        m_PaperTextList.Add(0, timed,avatarName, nickname, userID, QColor.Purple + wordContent);
                    }
                    else
                    {
                        m_PaperTextList.Add(1, timed,avatarName, nickname, userID, QColor.Purple + wordContent);
                    }
                }
            }
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        m_Input.label.maxLineCount = 1;
        m_iUserId = MainPlayerController.Instance.m_iUserId;
        string userName = MainPlayerController.Instance.m_strUserName;
        // The player's own nickname is cut to its first 6 characters for display; shorter names
        // are kept whole.
        m_iUserName = userName.Length > 6 ? userName.Substring(0, 6) : userName;
        // 小纸条收发消息
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.message.sendChat", ReceiveChat);
    }
    public void ShowBiaoQing(string BiaoQingName)
    {
        string m_TextInputValue = m_Input.value;
        // Emoticons travel as {name} text inside the message. For example, sprite 6 appends {6}.
        m_Input.value = m_TextInputValue + "{" + BiaoQingName + "}";
        m_Input.UpdateLabel();
        TipHideBiaoQingKu();
    }
    public void TipHideBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
            m_BiaoQingKu.SetActive(false);
        }
    }
    public void TipShowBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
            m_BiaoQingKu.SetActive(true);
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    public void SendData()
    {
        int playerId = ChatManage.Instance.GetPagePlayerId();
        if (playerId != 0)
        {
            string text1 = string.Empty;
            string playerName = ChatManage.Instance.GetPagePalyerName();
            if (m_PaperTextList != null)
            {
                text = m_Input.value;
                text1 = m_Input.value;
                // text1的 输入框格式
                if (!string.IsNullOrEmpty(text))
                {
                    // UI表现
                    int sendUserId = m_iUserId;
                    string sendContent = text;
                    string sendNickName = m_iUserName;
                    string avatarName = "img_touxiang_0" + Role.curRoleID;

                    // The stamp is not zero-padded, so 9:05:03 becomes 9:5:3.
                    System.DateTime stamp1 = (System.DateTime)GameClock.Instance.CurrentTimeToDateTime(); //当前时间
                    string timeStamp1 = string.Empty;
                    string timeStamp2 = string.Empty;
                    timeStamp1 += stamp1.Year + "年";
                    timeStamp1 += stamp1.Month + "月";
                    timeStamp1 += stamp1.Day + "日";
                    timeStamp2 += stamp1.Hour + ":";
                    timeStamp2 += stamp1.Minute + ":";
                    timeStamp2 += stamp1.Second + "";
                    string timed = timeStamp1.ToString() + timeStamp2.ToString();
                    // The line is shown before the server confirms it. Only ReceiveChat adds it to
                    // the lists that get saved.
                    m_PaperTextList.Add(1, timed,avatarName, sendNickName, sendUserId, QColor.Purple + text);

                    // Kept so that ReceiveChat can store the text when the reply arrives, and so
                    // that SendLastChat can refill the input.
                    m_LastWords = text;
                    m_Input.value = string.Empty;
                    m_Input.isSelected = false;
                    // 发送
                    JSONObject js = new JSONObject(JSONObject.Type.OBJECT);
                    // The payload carries the partner's ID and the raw input, emoticon tokens
                    // included.
                    js.AddField("to_user_id", playerId);
                    js.AddField("content", text1);
                    MyNet.SocketClient.Instance.RequestAsyn("gamelogic.message.sendChat", js);
                }
            }
        }

    }
    // 接收好友的 回应数据
    void ReceiveChat(int cmd, SimpleJSON.JSONNode j)
    {
        int iResult = -1;
        int sIndexId = -1;
        // The result defaults to -1 when the field is absent, so such a reply is ignored. Only
        // result 0 together with an index_id gets recorded.
        if (j.HasField("result"))
            iResult = j.GetField("result").n;
        if (iResult == 0)// 发送成功
        {
            if (j.HasField("index_id"))
            {
                sIndexId = j.GetField("index_id").n;                
                isSend = true;
                // The stored text is taken from m_LastWords, not from the reply.
                m_sWords.Add(m_LastWords);
                m_sWordsIndexId.Add(sIndexId);

                // The saved time is taken when the reply arrives, so it can differ a little from
                // the stamp SendData showed.
                System.DateTime stamp1 = (System.DateTime)GameClock.Instance.CurrentTimeToDateTime(); //当前时间
                string timeStamp1 = string.Empty;
                string timeStamp2 = string.Empty;
                timeStamp1 += stamp1.Year + "年";
                timeStamp1 += stamp1.Month + "月";
                timeStamp1 += stamp1.Day + "日";
                timeStamp2 += stamp1.Hour + ":";
                timeStamp2 += stamp1.Minute + ":";
                timeStamp2 += stamp1.Second + "";
                m_sWordsTime1.Add(timeStamp1);
                m_sWordsTime2.Add(timeStamp2);
            }
        }
    }
    // 发送上时一次发送信息
    public void SendLastChat()
    {
        if (m_LastWords != null)
        {
            m_Input.value = m_LastWords;
            m_Input.UpdateLabel();
        }
    }

    public void ShowTips(string text)
    {
        if (m_Tips != null && m_TipsLable != null)
        {
            m_Tips.SetActive(true);
            m_TipsLable.text = text;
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

    public void ClosePaper()
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.XiaoZhiTiao);
        // 保存数据
        int playerId = ChatManage.Instance.GetPagePlayerId();
        // Nothing is written unless at least one reply has been confirmed since the page was last
        // enabled.
        if (isSend)
        {
            if (playerId != 0)
                SmallPaperFileCtrl.Instance.FormatJson(m_sWordsIndexId, m_sWords, playerId, m_sWordsTime1,m_sWordsTime2);
        }
    }
    void Update()
    {
        if (m_IsTipsUp)
        {
            m_TipsUpTime += Time.deltaTime;
            // A tip stays visible for just over one second of accumulated frame time. Then it
            // hides and the timer resets.
            if (m_TipsUpTime > 1.0f)
            {
                HideTips();
                m_TipsUpTime = 0;
                m_IsTipsUp = false;
            }
            else
            {
                m_IsTipsUp = true;
            }

        }
    }
}
