// The chat jobs as a player does them, through the scenes the host builds and the server stand-in on a loopback port.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each [Fact], so the constructor readies a fresh game world and
/// data folder before every test and Dispose tears them down after it.
/// </summary>
public class ChatTests : IDisposable
{
    /// <summary>
    /// A new folder per test. The game's data directory points here, and the private-message test
    /// later reads "7/ChatStore/message.json" from under it.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Stays null until Online runs, which is why Dispose checks it before disposing.
    /// </summary>
    GameServerProcess m_server;


    public ChatTests()
    {
        // Set before Engine.Reset and Program.Start so the world they build uses this test's
        // folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        // Drops any connection an earlier test left open, so Online's Connect starts from a closed
        // socket.
        MyNet.SocketClient.Instance.Disconnect();
        // the lazy holders of the old world's panels and of the old player's folder start over
        foreach (Type t in new[] { typeof(DaTingCtrl), typeof(UILaBa), typeof(ChatStore) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Lobby.FreshTips();
        // banner state that earlier logged-in tests leave in the chat singleton: no rotation, no queued horns
        ChatManage.Instance.isXunHuanGongGao = false;
        ChatManage.Instance.GongGaoStop = false;
        ChatManage.Instance.HornList.Clear();
        // the data load of an earlier login counts as done: a new world would take it for its own and leave for the lobby
        ShopNet.m_Instance.RequireSuccess = JiaoSheNet.m_Instance.PetRequireSuccess = JiaoSheNet.m_Instance.FlyRequireSuccess = false;
        // Starts the game last, after every singleton and flag above is cleared, so it starts from
        // that cleared state.
        Program.Start();
    }

    public void Dispose()
    {
        // Sixty frames (2 s at 1/30 s each) run before disconnecting, so frame-driven work the
        // test left in flight plays out while the connection is still open.
        Engine.Frames(60);
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        Lobby.FreshTips();
        // Clearing the variable keeps later test classes from inheriting this test's folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    /// <summary>
    /// A fixed clock reply. Online waits until GameClock reports its year, which proves one full
    /// request and reply round trip before the test goes on.
    /// </summary>
    const string Time = @"""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } }";

    // the game connected to the server stand-in as after login, as player 7 "Dou"
    void Online(string replies)
    {
        // Replies must begin with "{". Substring(1) drops that brace so Time can lead the object:
        // "{ \"a\": 1 }" becomes "{ Time,  \"a\": 1 }".
        m_server = new GameServerProcess("{ " + Time + ", " + replies.Trim().Substring(1));
        Assert.True(MyNet.SocketClient.Instance.Connect("127.0.0.1", m_server.Port));
        GameClock.Instance.SendMsg();    // the server's clock, asked in the data load
        Assert.True(Until(() => GameClock.Instance.GetYear() == 2026));
        MainPlayerController.Instance.m_iUserId = 7;
        MainPlayerController.Instance.m_strUserName = "Dou";
        // Makes the player folder under m_data/7 that ChatStore later writes message.json into.
        CreateLogInArchive.Instance.CreateFolders();    // the player's folder, made by the data load (AdminTools.Init)
    }

    // the lobby (where the data load ends) and its chat button: DaTingUIItem (Chat) and DaTingChat, which brings the banner
    static void OpenChat()
    {
        // One frame after ChangeUI lets the lobby build its Chat button before Click looks it up
        // by path.
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        Engine.Frame(1f / 30);
        Click("UI Root/DaTing(Clone)/Chat");
    }

    /// <summary>
    /// Sends OnClick straight to the object found by path, with no screen position involved, then
    /// runs one frame so the handler's results are visible.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    /// <summary>
    /// Goes through the host's "type" command, which fills the input and submits it as a player
    /// would.
    /// </summary>
    static void Type(string path, string text) { Program.Run("type " + path + " " + text); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    // the texts of a UIChatView's bubbles, in order
    static string Bubbles(string path)
    {
        var texts = new System.Collections.Generic.List<string>();
        // Only direct children named "node" are read, in hierarchy order, so the result follows
        // bubble order.
        foreach (Transform t in GameObject.Find(path).transform)
            if (t.name == "node") texts.Add(t.Find("text").GetComponent<UILabel>().text);
        // Two bubbles "are you there" and "hiAnn" give "are you there|hiAnn"; no bubbles give an
        // empty string.
        return string.Join("|", texts);
    }

    /// <summary>
    /// Ten frames, each followed by 20 ms of real sleep. This gives the server process about 200 ms
    /// of wall time to answer while frames keep handling its messages.
    /// </summary>
    static void Settle() { for (int i = 0; i < 10; i++) { Engine.Frame(1f / 30); System.Threading.Thread.Sleep(20); } }

    /// <summary>
    /// Runs one frame per check until the condition holds or GameServerProcess.Wait's limit of 30
    /// runs out. It returns false on timeout, so callers assert on it.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 30); }

    const string C = "UI Root/Chat(Clone)/";
    const string Banner = "UI Root/LaBa(Clone)/LaBaControl/Message/panel/text2";
    const string World = "UI Root/ChatListWorld(Clone)/List/Label";

    [Fact]
    public void LobbyChatShowsHistoryThenTheWorldLinesAndTheHornBanner()
    {
        // The world reply echoes the sent text back in place of "$content", which is why the test
        // expects "Dou: hello{3}" to arrive in the list.
        Online(@"{
          ""gamelogic.chat.getWorld"": { ""reply"": { ""contents"": [ { ""user_id"": 9, ""nick_name"": ""Bob"", ""content"": ""hi all"" } ] } },
          ""gamelogic.chat.world"": { ""reply"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"" } },
          ""gamelogic.chat.announceClient"": { ""reply"": { ""announce"": [ { ""interval"": 5, ""content"": ""Welcome"" } ] } } }");
        OpenChat();
        Assert.True(Until(() => Label(World) == "Bob: hi all"));
        Type(C + "Input", "hello{3}");
        Assert.True(Until(() => Label(World).EndsWith("\nDou: hello{3}")));
        // The input is emptied once the line has gone out.
        Assert.Equal("", GameObject.Find(C + "Input").GetComponent<UIInput>().value);
        Assert.True(GameServerProcess.Wait(() => m_server.Printed("gamelogic.chat.world"), 10));
        // The announceClient reply (one entry, interval 5) starts the banner rotation; the pushed
        // announceEnd below stops it again.
        Assert.True(Until(() => GameObject.Find("UI Root/LaBa(Clone)/LaBaControl/Message/text") != null));
        Assert.True(ChatManage.Instance.isXunHuanGongGao);
        m_server.Type("push gamelogic.chat.announceEnd {}");
        Assert.True(Until(() => !ChatManage.Instance.isXunHuanGongGao));
    }

    [Fact]
    public void AHornNeedsStockTheShopOffersItAndTheServerCountsIt()
    {
        // getHorn answers 0, 2 and then 1 in that order: the first count, the count after
        // reopening the chat, and the recount after a horn is used. useHorn answers success (with
        // the hornWorld push) and then result 3.
        Online(@"{
          ""gamelogic.chat.getHorn"": { ""replies"": [ { ""num"": 0 }, { ""num"": 2 }, { ""num"": 1 } ] },
          ""gamelogic.chat.useHorn"": { ""replies"": [ { ""result"": 0 }, { ""result"": 3 } ],
            ""pushes"": [ { ""route"": ""gamelogic.chat.hornWorld"", ""body"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"" } } ] } }");
        OpenChat();
        ChatManage.Instance.SendChatLaBaNumData();    // the server's count: none
        Assert.True(Until(() => m_server.Printed("-> reply gamelogic.chat.getHorn")));
        Settle();
        Assert.Equal("0", Label(C + "LaBaNum"));
        GameObject.Find(C + "Input").GetComponent<UIInput>().value = "bignews";
        Click(C + "SendLaBa");    // no horns: nothing is sent, the shop is offered
        Assert.True(Until(() => GameObject.Find("UI Root/NoticeWindows(Clone)/Label") != null));
        Assert.Equal("道具不足,是否去商城购买", Label("UI Root/NoticeWindows(Clone)/Label"));
        // Nothing was sent, so the typed text stays in the input.
        Assert.Equal("bignews", GameObject.Find(C + "Input").GetComponent<UIInput>().value);
        Click("UI Root/NoticeWindows(Clone)/YesButton");
        Assert.True(Until(() => GameObject.Find("UI Root/Shop(Clone)") != null), Program.Tree("UI Root"));
        // Proves the stockless attempt never reached the server.
        Assert.False(m_server.Printed("gamelogic.chat.useHorn"));

        // Second round: getHorn's second reply gives a stock of 2.
        OpenChat();
        ChatManage.Instance.SendChatLaBaNumData();
        Assert.True(Until(() => Label(C + "LaBaNum") == "2"));
        GameObject.Find(C + "Input").GetComponent<UIInput>().value = "bignews";
        Click(C + "SendLaBa");
        // The useHorn success triggers a new count request, which gets getHorn's third reply, 1.
        Assert.True(Until(() => Label(C + "LaBaNum") == "1"));    // used, then counted again by the server
        Assert.True(Until(() => GameObject.Find(Banner) != null && Label(Banner) == "bignews"));
        GameObject.Find(C + "Input").GetComponent<UIInput>().value = "again";
        Click(C + "SendLaBa");
        // The second useHorn reply, result 3, shows this tip instead of a banner.
        Assert.True(Until(() => GameObject.Find(C + "Tips/Label") != null && Label(C + "Tips/Label") == "金币不足"));
    }

    [Fact]
    public void PrivateLinesReachEveryListAndTheBadgeButABlacklistedSenderIsSkipped()
    {
        // An empty world history, so the only lines are the pushed ones.
        Online(@"{ ""gamelogic.chat.getWorld"": { ""reply"": { ""contents"": [] } } }");
        OpenChat();
        Click(C + "SiLiao");
        // Blacklisted before the pushes arrive, so Bob's world line is dropped while Ann's private
        // line is kept.
        AdminTools.Instance.AddPeopleToBlackList(9);
        m_server.Type("push gamelogic.chat.world {\"user_id\":9,\"nick_name\":\"Bob\",\"content\":\"spam\"}");
        m_server.Type("push gamelogic.chat.private {\"user_id\":8,\"nick_name\":\"Ann\",\"content\":\"psst\"}");
        Assert.True(Until(() => Label("UI Root/ChatListPrivate(Clone)/List/Label") == "Ann说: psst"));
        // The private line also appears in the world list, which holds nothing else; this shows
        // Bob's line was skipped.
        Assert.Equal("Ann说: psst", Label(World));
        Assert.Equal("1", Label(C + "SiLiao/JiaoBiao/Num"));
        Click(C + "SiLiao");    // seen: the badge goes
        Assert.Null(GameObject.Find(C + "SiLiao/JiaoBiao"));
    }

    [Fact]
    public void ATapOnALinePicksItsPlayerToAskAsAFriendAndTheOwnLineShowsTheCard()
    {
        Online(@"{
          ""gamelogic.chat.getWorld"": { ""reply"": { ""contents"": [ { ""user_id"": 12, ""nick_name"": ""Cy"", ""content"": ""hi"" }, { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""yo"" } ] } },
          ""gamelogic.friend.askFriends"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1 } } }");
        OpenChat();
        Assert.True(Until(() => Label(World) == "Cy: hi\nDou: yo"));
        // The tap's mouse-down records the screen point and the following Click on the list
        // resolves it, so the two must come in this order. y 96 hits Cy's line, 75 hits Dou's, 300
        // hits no line.
        Program.Run("tap 320 96");    // the first line: the mouse-down reaches BiaoQingManage.OnGUI, the click FindPlayer
        Click("UI Root/ChatListWorld(Clone)/List");
        Click(C + "ChaKan/AddFriend");
        // The request body carrying id 12 shows that Cy, the tapped line's sender, was picked.
        Assert.True(Until(() => m_server.Printed("<- gamelogic.friend.askFriends {\"ids\":[12]}")));
        Program.Run("tap 320 300");    // beside the lines: nobody
        Click("UI Root/ChatListWorld(Clone)/List");
        // With no line under the tap, the player panel is not opened.
        Assert.Null(GameObject.Find(C + "ChaKan"));
        Program.Run("tap 320 75");    // the own line
        Click("UI Root/ChatListWorld(Clone)/List");
        // The own line opens the role card, filled from the getUserInfo reply.
        Assert.True(Until(() => GameObject.Find("UI Root/RoleMsg(Clone)/Page/RoleNameLabel") != null));
    }

    const string D = "UI Root/Dialog(Clone)/";
    const string Tip = "UI Root/Tips(Clone)/GameObject/Tips";

    [Fact]
    public void PrivateMessagesListOpenAConversationReadAndSendAndKeepIt()
    {
        // paper.send answers success with a send time the first time and result 1 the second time,
        // which gives the failure tip.
        Online(@"{
          ""gamelogic.chat.getWorld"": { ""reply"": { ""contents"": [] } },
          ""gamelogic.paper.list"": { ""reply"": { ""result"": 0, ""paper"": [
            { ""user_id"": 8, ""send_name"": ""Ann"", ""avatar_id"": 2, ""content"": ""see you"", ""send_time"": ""10:00"" },
            { ""user_id"": 9, ""send_name"": ""Bob"", ""avatar_id"": 3, ""content"": ""gg"", ""send_time"": ""09:00"" } ] } },
          ""gamelogic.paper.read"": { ""reply"": { ""paper"": [ { ""user_id"": 8, ""send_name"": ""Ann"", ""avatar_id"": 2, ""content"": ""are you there"", ""send_time"": ""10:01"" } ] } },
          ""gamelogic.paper.send"": { ""replies"": [ { ""result"": 0, ""send_time"": ""10:05"" }, { ""result"": 1 } ] } }");
        OpenChat();
        Click(C + "Paper");
        const string A = "UI Root/AllChat(Clone)/Rows/";
        // Waiting for row "1" makes sure both listed senders' rows exist before they are read.
        Assert.True(Until(() => GameObject.Find(A + "1") != null));
        Assert.Equal("Ann", Label(A + "0/Name"));
        Assert.Equal("gg", Label(A + "1/Msg"));
        Click(A + "0");
        Assert.True(Until(() => GameObject.Find(D + "View/node/text") != null && Bubbles(D + "View") == "are you there"));
        Assert.Equal("Ann", Label(D + "Name"));
        Type(D + "Input", "hiAnn");
        Assert.True(Until(() => Bubbles(D + "View") == "are you there|hiAnn"));
        Assert.Equal("", GameObject.Find(D + "Input").GetComponent<UIInput>().value);
        Assert.True(Until(() => m_server.Printed("\"to_user_id\":8,\"content\":\"hiAnn\"")));
        Type(D + "Input", "again");
        Assert.True(Until(() => GameObject.Find(Tip) != null && Label(Tip) == "发送失败！"));
        Click(D + "Close");
        // Only the line the server accepted is kept in the player's message.json; the failed one
        // is not stored.
        string saved = File.ReadAllText(Path.Combine(m_data, "7", "ChatStore", "message.json"));
        Assert.Contains("hiAnn", saved);
        Assert.DoesNotContain("again", saved);
    }

    const string X = "UI Root/XiaoZhiTiao(Clone)/";

    // a mailbox note row's reply button (SmallPaperDetail on a PaperItem of that sender)
    static void OpenNotes(int userId, string name)
    {
        // A bare row with just the fields SmallPaperDetail reads. It must be the only root object
        // named "PaperItem", because Click finds it by that name.
        GameObject row = new GameObject("PaperItem");
        PaperItem item = row.AddComponent<PaperItem>();
        item.user_id = userId;
        item.nick_name = name;
        row.AddComponent<SmallPaperDetail>().item = item;
        Click("PaperItem");
        // Destroy is deferred in Unity, so the row is still there during the click above and goes
        // at the frame's end.
        UnityEngine.Object.Destroy(row);
    }

    [Fact]
    public void NotesAreSentWithEmoticonsAndFiledInTheHistory()
    {
        // Two sendChat successes with index ids 11 and 12, one for each note that is actually
        // sent.
        Online(@"{ ""gamelogic.message.sendChat"": { ""replies"": [ { ""result"": 0, ""index_id"": 11 }, { ""result"": 0, ""index_id"": 12 } ] } }");
        OpenNotes(8, "Ann");
        Assert.Equal("Ann", Label(X + "Name"));
        // An empty input sends nothing; the check at the end confirms no empty content ever
        // reached the server.
        Type(X + "Input", "");    // nothing typed: nothing sent
        Click(X + "Face");
        Click(X + "BiaoQingKu/0(Clone)");
        // Emoticon 0 is inserted into the input as the code "{0}".
        Assert.Equal("{0}", GameObject.Find(X + "Input").GetComponent<UIInput>().value);
        Click(X + "Send");
        Assert.True(Until(() => m_server.Printed("-> reply gamelogic.message.sendChat")));
        Settle();    // its reply files the note before the next one is typed
        Type(X + "Input", "thanks");
        Assert.True(Until(() => m_server.Printed("\"content\":\"thanks\"")));
        Assert.Equal("{0}|thanks", Bubbles(X + "View"));
        Settle();
        Click(X + "Close");
        Assert.Null(GameObject.Find(X + "View"));

        // Reopening the same sender's notes shows the history filed from the first session.
        OpenNotes(8, "Ann");
        Assert.Equal("{0}|thanks", Bubbles(X + "View"));
        Assert.False(m_server.Printed("\"content\":\"\""));
    }

    const string R = "UI Root/WaitingRoom(Clone)/ChatUI/";

    [Fact]
    public void RoomChatSendsWaitsBetweenLinesAndOffersHornsWhenNoneAreLeft()
    {
        Online(@"{
          ""pvp.chat.room"": { ""reply"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"" } },
          ""gamelogic.chat.getHorn"": { ""reply"": { ""num"": 0 } },
          ""pvp.chat.buyHorn"": { ""reply"": { ""result"": 1 } } }");
        // the waiting room as UIMgr makes it when a room is joined (ShowRoom), the banner moved over it
        GameObject room = UnityEngine.Object.Instantiate(Resources.Load("UI/WaitingRoom/WaitingRoom")) as GameObject;
        room.transform.parent = UIMgr.Instance.transform;
        room.transform.localScale = new Vector3(5, 5, 5);
        UILaBa.Instance.SetRoomChatPosition();
        // The getHorn reply gives a stock of 0, which the horn attempt below relies on.
        ChatManage.Instance.SendChatLaBaNumData();    // as ManageRoom does on entering: the server's count, none
        Assert.True(Until(() => m_server.Printed("-> reply gamelogic.chat.getHorn")));
        Settle();
        Type(R + "Input", "glhf{Bq_butt_2}");
        Assert.True(Until(() => Label(R + "List/Label") == "Dou:glhf{Bq_butt_2}"));
        // A second line within 2 s is refused: a tip is shown and the text stays in the input.
        Type(R + "Input", "again");    // within 2 s of the last line
        Assert.Contains("秒内不可发送", Label(R + "Tips/Label"));
        Assert.Equal("again", GameObject.Find(R + "Input").GetComponent<UIInput>().value);
        // The History button puts the last sent line back into the input.
        Click(R + "History");
        Assert.Equal("glhf{Bq_butt_2}", GameObject.Find(R + "Input").GetComponent<UIInput>().value);
        m_server.Type("push pvp.chat.room {\"user_id\":11,\"nick_name\":\"Eve\",\"content\":\"spam\"}");
        Assert.True(Until(() => Label(R + "List/Label").EndsWith("Eve:spam")));
        // A tap below the emoticon's two-line entry lands on Eve's line, which opens her player
        // panel; Black then adds id 11 to the blacklist.
        Program.Run("tap 320 54");    // Eve's line, below the emoticon's two-line one: picked (RoomFindPlayer), blacklisted
        Click(R + "List");
        Click(R + "ChaKan/Black");
        Assert.True(AdminTools.Instance.IsInBlackList(11));

        Click(R + "NormalInput/LaBa");
        Click(R + "LaBaInput/Send");    // no horns: the go-to-shop tip, nothing sent
        Assert.NotNull(GameObject.Find(R + "TipsGoShop"));
        Assert.False(m_server.Printed("gamelogic.chat.useHorn"));
        // The buyHorn reply's result 1 gives the failure tip.
        Click(R + "TipsGoShop/Buy");
        Assert.True(Until(() => GameObject.Find(Tip) != null && Label(Tip) == "购买失败 钻石不足！"));
    }
}
