/*
 * Holds the app status (APPSTATUS), the friend list and the blacklist for the other screens, and
 * the last room invitation. Init registers the handlers and asks for the friend list, which comes
 * with the friend ranking (gamelogic.rank.getFriendRank) and is cached for the day by CreateOrLogin.
 * The blacklist is kept on this client only: chat lines of its players are dropped.
 */
using System.Collections.Generic;
using SimpleJSON;
using MyNet;

public class AdminTools
{
    /// <summary>
    /// Set only by the Instance getter, which creates the object on first read and returns that
    /// same object on every later read.
    /// </summary>
    private static AdminTools _instance = null;
    public static AdminTools Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdminTools();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Starts at UI and changes only through SetGameStatus; InviteCallback reads it to decide
    /// whether an invite is dropped, shown, or shown after pausing a run.
    /// </summary>
    public APPSTATUS m_GameStatus = APPSTATUS.UI;

    /// <summary>
    /// Rebuilt wholly by FriendsListCallback on each ranking reply; DeleteFriend removes entries
    /// from it without asking the server.
    /// </summary>
    public List<FriendsItem> m_ListFriends = new List<FriendsItem>();
    /// <summary>
    /// Held only in memory here: entries are added by AddPeopleToBlackList and removed by the two
    /// remove methods, and the server is never told.
    /// </summary>
    public List<FriendsItem> m_ListBlacks = new List<FriendsItem>();

    //未处理的好友申请数(好友界面关闭时记下)
    public int FriendsMegNum = 0;
    //自己同意了好友申请,回复成功后刷新好友列表
    public bool isSelfADDFriendsSuccess = false;

    //收到的房间邀请
    public string m_TipName = string.Empty;
    public int m_TipRoomId = 0;

    public APPSTATUS GetGameStatus()
    {
        return m_GameStatus;
    }

    public void SetGameStatus(APPSTATUS status)
    {
        m_GameStatus = status;
    }

    /// <summary>
    /// The handlers are added before RequestFriendsList at the end, so the ranking reply already
    /// finds FriendsListCallback; the askFriends handler is not among them and is added per request
    /// in AddFriendId.
    /// </summary>
    public void Init()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.rank.getFriendRank", FriendsListCallback);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.agree", AgreeCallback);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.agrees", AgreesCallback);
        GameMsgHandler.Instance.AddCustomHandler("OnInvite", InviteCallback);

        //当天的好友缓存(用户目录下的 fendavex.xml)
        CreateLogInArchive.Instance.CreateFolders();
        UIMgr.Instance.CheckSetting();
        CreateOrLogin.Instance.InitialPara();
        CreateOrLogin.Instance.SetServerIp(CheckEnv.Instance.ipAddr);
        // The server entry goes into the XML only when it is missing, so calling Init again does
        // not write a second one.
        if (!CreateOrLogin.Instance.SrcExistInXml())
        {
            CreateOrLogin.Instance.AddSrcToXml();
        }
        CreateOrLogin.Instance.CheckDataFromLocal();
        //当天的点赞记录(rank.xml)
        RankXML.Instance.Init();
        RankXML.Instance.SetServerIp(CheckEnv.Instance.ipAddr);
        // A null read means rank.xml has no entry yet, so one is created before it is used.
        if (RankXML.Instance.ReadFromXml() == null) RankXML.Instance.AddSrcToXml();

        RequestFriendsList();
    }

    public void UnInit()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.rank.getFriendRank", FriendsListCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.agree", AgreeCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.agrees", AgreesCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("OnInvite", InviteCallback);
        // Also drops the askFriends handler, which AddFriendId leaves registered until its reply
        // arrives.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.askFriends", AddFriendCallback);
    }

    /// <summary>请求好友列表(好友排行)</summary>
    public void RequestFriendsList()
    {
        RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.HaoYou_RANK_POINT);
    }

    /// <summary>
    /// Replaces the friend list from the ranking reply: with three rows where one is the player and
    /// one lacks nick_name, one friend remains. A reply without a valid array returns early and
    /// keeps the old list.
    /// </summary>
    private void FriendsListCallback(int cmd, JSONNode j)
    {
        if (!j.HasField("array"))
        {
            return;
        }
        JSONNode array = j.GetField("array");
        if (array == null || array.type != typeof(JSONArray))
        {
            return;
        }
        // Cleared only after the array has been checked, so a malformed reply never empties the
        // list.
        m_ListFriends.Clear();
        JSONNode[] items = array.list.ToArray();
        for (int i = 0; i < items.Length; i++)
        {
            if (!items[i].HasField("user_id") || !items[i].HasField("nick_name"))
            {
                continue;
            }
            int userId = items[i].GetField("user_id").n;
            //排行里也有自己
            if (userId == MainPlayerController.Instance.m_iUserId)
            {
                continue;
            }
            FriendsItem item = new FriendsItem();
            item.FriendsId = userId;
            item.FriendsName = items[i].GetField("nick_name").str;
            // Optional fields fall back to 0 when absent; only user_id and nick_name are required
            // for a row.
            item.itouxiang = items[i].HasField("avatar_id") ? items[i].GetField("avatar_id").n : 0;
            item.iScore = items[i].HasField("max_score") ? items[i].GetField("max_score").n : 0;
            item.ilever = items[i].HasField("level") ? items[i].GetField("level").n : 0;
            item.ivip = items[i].HasField("vip") ? items[i].GetField("vip").n : 0;
            item.iSent = items[i].HasField("praise") ? items[i].GetField("praise").n : 0;
            m_ListFriends.Add(item);
        }
        CreateOrLogin.Instance.AddDetail(ref m_ListFriends);

        // The friends screen is refreshed only when it exists; otherwise the list is just stored
        // for later.
        if (FriendsController.Instance != null)
        {
            FriendsController.Instance.RefreshFriendScroll();
            FriendsController.Instance.freshFriendNum();
        }
    }

    private void AgreeCallback(int cmd, JSONNode j)
    {
        // Refreshes only when this client set isSelfADDFriendsSuccess; clearing the flag first
        // means a second success reply does not refresh again.
        if (j.HasField("result") && j.GetField("result").n == 0 && isSelfADDFriendsSuccess)
        {
            isSelfADDFriendsSuccess = false;
            RequestFriendsList();
        }
    }

    //一键同意或拒绝之后
    private void AgreesCallback(int cmd, JSONNode j)
    {
        // Any successful batch reply refreshes the list, with no flag needed.
        if (j.HasField("result") && j.GetField("result").n == 0)
        {
            RequestFriendsList();
        }
    }

    public bool IsInFriendList(int iFriendsId)
    {
        return m_ListFriends.FindIndex(s => s.FriendsId == iFriendsId) >= 0;
    }

    /// <summary>申请加为好友</summary>
    public void AddFriendId(int iFriendsId)
    {
        // The request sends ids as an array holding this single id; the id is also kept so the
        // reply can remove that player from the recommended list.
        JSONObject ids = new JSONObject();
        ids.Add(iFriendsId);
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("ids", ids);
        m_iAskFriendId = iFriendsId;
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.askFriends", AddFriendCallback);
        SocketClient.Instance.RequestAsyn("gamelogic.friend.askFriends", json);
    }

    private int m_iAskFriendId;
    private void AddFriendCallback(int cmd, JSONNode j)
    {
        // The handler removes itself first, so it fires once per AddFriendId call.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.askFriends", AddFriendCallback);
        if (!j.HasField("result"))
        {
            return;
        }
        // Result 1 shows the friend-limit warning; any other result, 0 included, is taken as sent.
        if (j.GetField("result").n == 1)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.FriendLimitWarn);
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("好友申请已发送！");
            if (FriendsController.Instance != null)
            {
                FriendsController.Instance.DeleteRecommendList(m_iAskFriendId);
            }
        }
    }

    /// <summary>删除好友(通知服务器)</summary>
    public void RemoveFriendId(int iFriendsId)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("friend_user_id", iFriendsId);
        SocketClient.Instance.RequestAsyn("gamelogic.friend.delete", json);
        // The local entry goes at once, without waiting for the server's answer to the delete.
        DeleteFriend(iFriendsId);
    }

    /// <summary>从本地好友列表中删除</summary>
    public void DeleteFriend(int iFriendsId)
    {
        m_ListFriends.RemoveAll(s => s.FriendsId == iFriendsId);
    }

    public bool IsInBlackList(int iUserId)
    {
        return m_ListBlacks.FindIndex(s => s.FriendsId == iUserId) >= 0;
    }

    public void AddPeopleToBlackList(int iUserId)
    {
        // Id 0 and players already listed are ignored, so the list never holds one id twice.
        if (iUserId == 0 || IsInBlackList(iUserId))
        {
            return;
        }
        FriendsItem item = new FriendsItem();
        item.FriendsId = iUserId;
        // Details come from the friend list when the player is a friend; otherwise only the name,
        // from the fight room's player list; otherwise the entry holds just the id and time.
        int index = m_ListFriends.FindIndex(s => s.FriendsId == iUserId);
        if (index >= 0)
        {
            item.FriendsName = m_ListFriends[index].FriendsName;
            item.iScore = m_ListFriends[index].iScore;
            item.ilever = m_ListFriends[index].ilever;
        }
        else if (FightGameController.Instance != null)
        {
            //房间里的玩家
            index = FightGameController.Instance.m_PlayerList.FindIndex(s => s.PlayerId == iUserId);
            if (index >= 0)
            {
                item.FriendsName = FightGameController.Instance.m_PlayerList[index].PlayerName;
            }
        }
        // Seconds since 1970-01-01 UTC: a block at 00:01:40 on that day gives 100.
        item.iTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        m_ListBlacks.Add(item);
    }

    public void RemoveFromBlackList(int iUserId)
    {
        // Unlike RemoveAllBlackList, this refreshes the black list screen when it exists.
        m_ListBlacks.RemoveAll(s => s.FriendsId == iUserId);
        if (FriendsController.Instance != null)
        {
            FriendsController.Instance.RefreshBlackScroll();
        }
    }

    public void RemoveAllBlackList()
    {
        m_ListBlacks.Clear();
    }

    /// <summary>房主把玩家踢出房间</summary>
    public void KickUserById(int iUserId)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        // The room comes from CheckEnv.m_RealRoomId, not from the caller.
        json.AddField("room_id", CheckEnv.Instance.m_RealRoomId);
        json.AddField("user_id", iUserId);
        SocketClient.Instance.RequestAsyn("pvp.room.kick", json);
    }

    /// <summary>邀请好友进入房间</summary>
    public void SentInviteRequest(int iFriendsId, int iRoomId)
    {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("friend_user_id", iFriendsId);
        json.AddField("room_id", iRoomId);
        SocketClient.Instance.RequestAsyn("gamelogic.friend.invite", json);
    }

    //收到好友的房间邀请
    private void InviteCallback(int cmd, JSONNode j)
    {
        // Both fields are needed: an invite without a name or room is ignored.
        if (!j.HasField("nick_name") || !j.HasField("room_id"))
        {
            return;
        }
        //已经在对战房或对战中
        if (m_GameStatus == APPSTATUS.FIGHTROOM || m_GameStatus == APPSTATUS.FIGHTGAMING)
        {
            return;
        }
        m_TipName = j.GetField("nick_name").str;
        m_TipRoomId = j.GetField("room_id").n;
        if (m_GameStatus == APPSTATUS.GAMING && !Helper.mIsSetTimeScaleZero)    // a run the player paused stays paused once (a second pause saved 0 to go back to)
        {
            Helper.OnPauseGame();
        }
        // Shown in UI, GAMING and Pause states; m_TipName and m_TipRoomId hold the invite for the
        // tip.
        UIMgr.Instance.ShowUI(UIMgr.UIType.InviteTip1);
    }
}
