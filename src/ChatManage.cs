/*
 * Holds the chat and loudspeaker state in one lazily created object and answers the server's chat
 * pushes. The constructor seeds the horn count from the local shop table and registers each
 * handler; requests leave through SocketClient.RequestAsyn and replies return to the Receive
 * methods. A horn send records its UI in m_LaBaJieMian so the use reply can route its tip, and a
 * successful use triggers a fresh count that reaches both UIs through SetLaBaNum. Incoming horns
 * queue in HornList and announcements fill AnnouncementList, both drained by LaBaControl each
 * frame, while world, private and history lines go straight into the chat list controls.
 */
using UnityEngine;
using System.Collections;
using MyNet;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Picks which input UI a horn send belongs to: Normal reads and shows tips through BiaoQingManage,
/// ChatRoom through RoomChatControl.
/// </summary>
public enum LaBaWho
{
	Normal,
	ChatRoom 
}


public class ChatManage
{

	#region 单件

	/// <summary>
	/// Created on first access to Instance, which is also when the constructor registers the server
	/// handlers, so no chat push is handled before something touches Instance.
	/// </summary>
	static ChatManage _instance;
	/// <summary>
	/// Set on every SendChatLaBaData call and read when the use reply arrives, so the reply's tip
	/// appears in whichever UI sent last; a send from the other UI before the reply arrives moves
	/// that tip there.
	/// </summary>
	public LaBaWho m_LaBaJieMian;//喇叭类型
	/// <summary>
	/// Horn stock shown in the chat UIs; SetLaBaNum stores negatives as 0 and GetLaBaNum never
	/// returns a value below 0.
	/// </summary>
	public int m_LaBaNum;//喇叭数量
	/// <summary>
	/// Stored together with the name by SetChatPage and read back only through the two getters
	/// below.
	/// </summary>
	int m_PaperPlayerId;//聊天页面玩家ID
	string m_PaperPlayerName = string.Empty;//聊天页面玩家名称
	/// <summary>
	/// Target name used in the echo of the local player's own private messages; it should be set
	/// before a private send so the echo names the right player.
	/// </summary>
	public string m_PrivatePlayerName = string.Empty;//私聊对象玩家名称

	public float m_LimiteTime = 30f;//取消充值按钮的时间
	public float m_LimiteTimeSiLiao = 2f;//包间充值时间

	/// <summary>
	/// Unread private message count, raised by ReceivePrivate and passed to the badge on
	/// BiaoQingManage.
	/// </summary>
	public int m_SiLiaoWeiduNum;

	/// <summary>
	/// One rotating banner entry; interval is the number of seconds LaBaControl waits, counted only
	/// while the scroller is stopped, before it moves on to the next entry.
	/// </summary>
	public class Announcement
	{
		public string content;
		public int interval;
	}

    /// <summary>
    /// One player's loudspeaker message waiting in HornList for the banner.
    /// </summary>
    public class Horn
    {
        public string nick_name;
        public string content;
    }

	/// <summary>
	/// Refilled in place by ReceiveGongGao; LaBaControl keeps a reference to this same list object,
	/// so clearing it here also empties the rotation.
	/// </summary>
	public List<Announcement> AnnouncementList;

    /// <summary>
    /// True while announcements rotate; during that time LaBaControl shows no queued horns, so
    /// HornList keeps growing until this turns false.
    /// </summary>
    public bool isXunHuanGongGao;
    /// <summary>
    /// First-in, first-out queue of received horns, dequeued one at a time by LaBaControl whenever
    /// its scroller is stopped.
    /// </summary>
    public Queue<ChatManage.Horn> HornList;
	
	public bool GongGaoStop=false;


    /// <summary>
    /// Reads the horn count for shop ID 500 from the local tables before any server reply arrives,
    /// then wires each chat push to its handler.
    /// </summary>
    public ChatManage()
    {
        int goodsID = 500;
        int iPropsNum = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(goodsID);
        m_LaBaNum = iPropsNum;

        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.getHorn", ReceiveLaBaNum);//获取喇叭数量
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.useHorn", ReceiveLaBaUse);//发送喇叭
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.hornWorld", ReceiveLaBaWorld);//全服公告喇叭
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.announceClient", ReceiveGongGao);//公告内容


        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.announce", ReceiveAnnounce);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.announceEnd", ReceiveAnnounceEnd);

        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.world", ReceiveWorld);//综合
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.private", ReceivePrivate);//私聊
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.chat.getWorld", ReceiveChatContent);//聊天内容

        AnnouncementList = new List<Announcement>();

        HornList = new Queue<Horn>();

    }

    /// <summary>
    /// Lazily creates the single instance on first access and returns the same object on every
    /// later call.
    /// </summary>
    public static ChatManage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatManage();

            }
            return _instance;
        }
    }

    #endregion

    #region 函数
    /// <summary>
    /// 状态页面玩家ID
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    public void SetChatPage(int id, string name)
    {
        m_PaperPlayerId = id;
        m_PaperPlayerName = name;
    }

    public int GetPagePlayerId()
    {
        return m_PaperPlayerId;
    }

    public string GetPagePalyerName()
    {
        return m_PaperPlayerName;
    }

    /// <summary>
    /// 设置喇叭数量
    /// </summary>
    /// <param name="num"></param>
    public void SetLaBaNum(int num)
    {
        // Negative input, such as a negative num in a getHorn reply, is stored as 0.
        if (num <= 0)
        {
            num = 0;
        }
        m_LaBaNum = num;

        // Both displays are refreshed only when their controller exists, so this works in scenes
        // that have just one of the two chat UIs.
        if (BiaoQingManage.Instance != null)
        {
            BiaoQingManage.Instance.ShowLaBaNum(m_LaBaNum);
        }
        if (RoomChatControl.Instance != null)
        {
            RoomChatControl.Instance.ShowLaBaNum(m_LaBaNum);
        }
    }

    /// <summary>
    /// 先时间喇叭数据
    /// </summary>
    /// <returns></returns>
    public int GetLaBaNum()
    {
        // Clamps the stored field as well as the result, so a count pushed below zero by a direct
        // decrement is repaired here.
        if (m_LaBaNum<=0)
        {
            m_LaBaNum = 0;
        }
        return m_LaBaNum;
    }

    /// <summary>
    /// Confirm callback of the not-enough-items notice: opens the shop with its scale animation
    /// and, when ShopUI exists, calls ShowZhuanShiTab on it.
    /// </summary>
    void GoShop()
    {
        UIMgr.Instance.ShowUI(UIMgr.UIType.Shop, UIMgr.ActionType.ScaleInBack);

        if (ShopUI.Instance)
        {
            ShopUI.Instance.ShowZhuanShiTab();
        }
    }

    /// <summary>
    /// 发送喇叭数据输入界面
    /// </summary>
    public void SendChatLaBaData(LaBaWho type)
    {
        // Stored before the stock check so that ReceiveLaBaUse knows where to show its tip even if
        // nothing is sent.
        m_LaBaJieMian = type;
        // With no horns nothing is sent: the lobby UI shows a tip plus a two-button notice whose
        // confirm runs GoShop, and the room UI shows its go-to-shop panel.
        if (m_LaBaNum <= 0)
        {
            if (m_LaBaJieMian == LaBaWho.Normal)
            {
                // Copies the typed text into text and writes it back, so the message stays in the
                // box while the notice is open.
                BiaoQingManage.Instance.text = BiaoQingManage.Instance.m_Input.value;
                BiaoQingManage.Instance.m_Input.value = BiaoQingManage.Instance.text;
                NoticeWindowsController.Instance.ShowTips("道具不足");
                NoticeWindowsController.Instance.ShowNotice("道具不足,是否去商城购买", GoShop, WindowsType.two_button);
            }
            else
                if (m_LaBaJieMian == LaBaWho.ChatRoom)
                {
					RoomChatControl.Instance.m_TipsGoShop.SetActive(true);
                }
            return;
        }
        if (m_LaBaJieMian == LaBaWho.Normal)
        {
            // Sends only while the chat list control has its list; an empty input is ignored
            // without any tip.
            if (UIChatListCtrl.m_sInstance.m_pChatList != null)
            {
                BiaoQingManage.Instance.text = BiaoQingManage.Instance.m_Input.value;
                if (!string.IsNullOrEmpty(BiaoQingManage.Instance.text))
                {
                    // Kept as m_LastWords before the box is cleared, so the text is still
                    // available after the input resets.
                    BiaoQingManage.Instance.m_LastWords = BiaoQingManage.Instance.text;
                    //发送
                    BiaoQingManage.Instance.m_Input.value = string.Empty;
                    BiaoQingManage.Instance.m_Input.isSelected = false;
                    JSONObject l_t = new JSONObject(JSONObject.Type.OBJECT);
                    // The server receives the text already prefixed with the yellow color code.
                    l_t.AddField("content", QColor.Yellow + BiaoQingManage.Instance.text);
                    // The lobby path leaves the local count alone; it is corrected by the getHorn
                    // request that follows a successful use reply.
                    SocketClient.Instance.RequestAsyn("gamelogic.chat.useHorn", l_t);
                }
            }
        }
        else if (m_LaBaJieMian == LaBaWho.ChatRoom)
        {
            if (RoomChatControl.Instance.m_ShortLaBa != null)
            {
                RoomChatControl.Instance.text = RoomChatControl.Instance.m_Input.value;
                if (!string.IsNullOrEmpty(RoomChatControl.Instance.text))
                {
                    RoomChatControl.Instance.m_LastWords = RoomChatControl.Instance.text;
                    //发送
                    RoomChatControl.Instance.m_Input.value = string.Empty;
                    RoomChatControl.Instance.m_Input.isSelected = false;
                    JSONObject l_t = new JSONObject(JSONObject.Type.OBJECT);
                    l_t.AddField("content", QColor.Yellow + RoomChatControl.Instance.text);
                    SocketClient.Instance.RequestAsyn("gamelogic.chat.useHorn", l_t);
                    // The room path lowers the count at once, before any reply, and SetLaBaNum
                    // updates both displays; for example, 3 shows as 2 right after sending.
                    m_LaBaNum--;
                    Instance.SetLaBaNum(m_LaBaNum);
                }
            }
        }
    }

    /// <summary>
    /// 收到喇叭数量
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceiveLaBaNum(int cmd, JSONNode j)
    {
        // A reply without num is ignored and the old count stays.
        if (j.HasField("num"))
        {
            m_LaBaNum = j.GetField("num").n;
            // Goes through SetLaBaNum so that negatives are clamped and both displays follow the
            // new value.
            Instance.SetLaBaNum(m_LaBaNum);
        }
    }

    /// <summary>
    /// 收到发送喇叭结果
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceiveLaBaUse(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            // Codes 0 to 3 are handled; any other value is ignored silently.
            int result = j.GetField("result").n;
            switch (result)
            {
                //0：成功
                case 0:
                    {
                        // On success the local shop table loses one horn and the server count is
                        // requested, so m_LaBaNum is reset from the getHorn reply rather than from
                        // this table.
                        int goodsID = 500;
                        int iPropsNum = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(goodsID);
                        iPropsNum--;
                        ALLGameTables.ReadAllTables.Instance.SetShopBagByID(goodsID, iPropsNum);
                        SendChatLaBaNumData();
                        break;
                    }

                //1：失败
                case 1:
                    {
                        // The tip goes to the UI stored by the latest SendChatLaBaData call.
                        if (m_LaBaJieMian == LaBaWho.Normal)
                        {
                            BiaoQingManage.Instance.ShowTips("发送失败");
                        }
                        else if (m_LaBaJieMian == LaBaWho.ChatRoom)
                        {
                            RoomChatControl.Instance.ShowTips("发送失败");
                        }
                        break;
                    }
                //2：道具不够
                case 2:
                    {
                        if (m_LaBaJieMian == LaBaWho.Normal)
                        {
                            BiaoQingManage.Instance.ShowTips("道具不够");
                        }
                        else if (m_LaBaJieMian == LaBaWho.ChatRoom)
                        {
                            RoomChatControl.Instance.ShowTips("道具不够");
                        }
                        break;
                    }
                //3：金币不够
                case 3:
                    {
                        if (m_LaBaJieMian == LaBaWho.Normal)
                        {
                            BiaoQingManage.Instance.ShowTips("金币不足");
                        }
                        else if (m_LaBaJieMian == LaBaWho.ChatRoom)
                        {
                            RoomChatControl.Instance.ShowTips("金币不足");
                        }
                        break;
                    }

            }
        }
    }
    /// <summary>
    /// 收到喇叭道具信息
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceiveLaBaWorld(int cmd, JSONNode j)
    {
        int user_id;
        string nick_name, content;
        // Messages missing any of the three fields are dropped; the rest are queued and shown
        // later by LaBaControl, not at once.
        if (j.HasField("user_id") && j.HasField("nick_name") && j.HasField("content"))
        {
            user_id = j.GetField("user_id").n;
            nick_name = j.GetField("nick_name").str;
            content = j.GetField("content").str;
            Horn mHorn = new Horn();
            mHorn.nick_name = nick_name;
            mHorn.content = content;

            HornList.Enqueue(mHorn);


        }
    }

    void ReceiveGongGao(int cmd, JSONNode j)
    {
        // Only a payload that carries announce changes anything; without it the old list and flags
        // stay as they were.
        if (j == null) return;
        if (j.HasField("announce") == false)
        {
            return;
        }
       

        if (j.HasField("announce"))
        {
            // The list is cleared before parsing, so a payload whose announce is not an array
            // leaves it empty and stops the rotation below.
            Instance.AnnouncementList.Clear();
            JSONNode p = j.GetField("announce");
            if (p != null && p.type == typeof(JSONArray))
            {
                JSONNode[] plist = p.list.ToArray();
                for (int i = 0; i < plist.Length; i++)
                {
                    // Entries that lack interval or content are skipped without error.
                    if (plist[i].HasField("interval") && plist[i].HasField("content"))
                    {
                        Announcement mAnnouncement = new Announcement();
                        mAnnouncement.content = plist[i].GetField("content").str;
                        mAnnouncement.interval = plist[i].GetField("interval").n;
                        Instance.AnnouncementList.Add(mAnnouncement);
                    }
                }
            }
        }

        // An empty list stops the rotation; a filled one starts it and hands the same list object
        // to LaBaControl.
        if (Instance.AnnouncementList.Count == 0)
        {
            GongGaoStop = true;
            isXunHuanGongGao = false;
        }
        else
        {
            isXunHuanGongGao = true;
            // When the request comes from LaBaControl.Start, its Awake has already set Instance by
            // the time this reply arrives.
            LaBaControl.Instance.SetTimeAndContent(Instance.AnnouncementList);
        }

        // The first entry is shown at once; LaBaControl's index starts at 0, so it waits for that
        // entry's interval and then shows entry 1.
        if (Instance.AnnouncementList.Count > 0)
            UILaBa.Instance.m_LaBaChatList.Add("系统公告", QColor.White + Instance.AnnouncementList[0].content);
    }

    void ReceiveAnnounce(int cmd, JSONNode j)
    {
        // A missing content still adds the heading, followed by empty red text.
        if (j == null) return;
        string content = string.Empty;
        int time = 0;
        if (j.HasField("content"))
        {
            content = j.GetField("content").str;
        }
        if (j.HasField("time"))
        {
            time = j.GetField("time").n;
        }

        // Appended once to the banner, separately from the rotating list and its timer.
        UILaBa.Instance.m_LaBaChatList.Add("系统公告:", QColor.Red+content);

    }

    void ReceiveAnnounceEnd(int cmd, JSONNode j)
    {

        // Any non-null payload ends the rotation without its fields being read, and LaBaControl
        // can show queued horns again from the next frame.
        if (j != null)
        {
            GongGaoStop = true;
            isXunHuanGongGao = false;
        }

    }


    /// <summary>
    /// 请求喇叭数量
    /// </summary>
    public void SendChatLaBaNumData()
    {
        // The reply arrives in ReceiveLaBaNum.
        SocketClient.Instance.RequestAsyn("gamelogic.chat.getHorn", null);
    }

	/// <summary>
	/// 请求公告内容
	/// </summary>
	public void RequireGongGaoDate()
	{
		// The reply arrives in ReceiveGongGao and replaces the announcement list.
		SocketClient.Instance.RequestAsyn("gamelogic.chat.announceClient", null);
	}



    /// <summary>
    /// 收到综合消息
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceiveWorld(int cmd, JSONNode j)
    {

        int user_id;
        string nick_name, content;

        // Incomplete messages are dropped, and senders on the block list are skipped.
        if (j.HasField("user_id") && j.HasField("nick_name") && j.HasField("content"))
        {
            user_id = j.GetField("user_id").n;
            nick_name = j.GetField("nick_name").str;
            content = j.GetField("content").str;

            int myUserID = MainPlayerController.Instance.m_iUserId;
            if (!AdminTools.Instance.IsInBlackList(user_id))
            {
                // Added to both the general list and the DaTing list, only while UIChatListCtrl
                // exists; the name is green and the text white.
                if (UIChatListCtrl.m_sInstance)
                {
                    UIChatListCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Green + nick_name + ScoreMgr.Instance.QVip + ": " + QColor.White + content);
                    UIChatListDaTingCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Green + nick_name + ScoreMgr.Instance.QVip + ": " + QColor.White + content);                
                }          
            }
        }
    }
    /// <summary>
    /// 收到私聊
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceivePrivate(int cmd, JSONNode j)
    {

        int user_id;
        string nick_name, content;

        if (j.HasField("user_id") && j.HasField("nick_name") && j.HasField("content"))
        {
            user_id = j.GetField("user_id").n;
            nick_name = j.GetField("nick_name").str;
            content = j.GetField("content").str;

            int myUserID = MainPlayerController.Instance.m_iUserId;

            if (!AdminTools.Instance.IsInBlackList(user_id))
            {
                // The local player's own message comes back here too: it is shown as sent to
                // m_PrivatePlayerName, while other players' messages show the sender's name.
                if (user_id == myUserID)
                {
                    UIChatListCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + "对" + m_PrivatePlayerName + ScoreMgr.Instance.QVip + ": " + QColor.White + content);
                    UIChatListPrivateCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + "对" + m_PrivatePlayerName + ScoreMgr.Instance.QVip + ": " + QColor.White + content);
                    UIChatListDaTingCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + "对" + m_PrivatePlayerName + ScoreMgr.Instance.QVip + ": " + QColor.White + content);

                }
                else
                {
                    // Each private line goes to the general, private and DaTing lists, so it
                    // appears on all three pages.
                    UIChatListCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + nick_name + ScoreMgr.Instance.QVip + "说: " + QColor.White + content);
                    UIChatListPrivateCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + nick_name + ScoreMgr.Instance.QVip + "说: " + QColor.White + content);
                    UIChatListDaTingCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Purple + nick_name + ScoreMgr.Instance.QVip + "说: " + QColor.White + content);

                }

                // The unread count and badge change only while BiaoQingManage is on the private
                // page, and the player's own echoes count as well.
                if (BiaoQingManage.Instance.m_eChatPage == ChatPage.PrivateChatPage)
                {
                    m_SiLiaoWeiduNum++;
                    BiaoQingManage.Instance.SetSiLiaoJiaoBiao(m_SiLiaoWeiduNum);
                }
            }
        }
    }

    /// <summary>
    /// 收到聊天内容
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void ReceiveChatContent(int cmd, JSONNode j)
    {
        // Each array entry that has all three fields is added, in array order, to the general and
        // DaTing lists, formatted like a live world message; other entries are skipped.
        if (j.HasField("contents"))
        {
            JSONNode p = j.GetField("contents");
            // A contents value that is not an array is ignored.
            if (p != null && p.type == typeof(JSONArray))
            {
                JSONNode[] plist = p.list.ToArray();
                for (int i = 0; i < plist.Length; i++)
                {

                    if (plist[i].HasField("user_id") && plist[i].HasField("nick_name") && plist[i].HasField("content"))
                    {
                        int user_id = plist[i].GetField("user_id").n;
                        string nick_name = plist[i].GetField("nick_name").str;
                        string content = plist[i].GetField("content").str;

                        UIChatListCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Green + nick_name + ScoreMgr.Instance.QVip + ": " + QColor.White + content);
                        UIChatListDaTingCtrl.m_sInstance.m_pChatList.Add(nick_name, user_id, QColor.Green + nick_name + ScoreMgr.Instance.QVip + ": " + QColor.White + content);

                    }
                }
            }
        }
    }

    #endregion

}
