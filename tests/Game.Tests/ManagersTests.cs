/*
 * Drives the game's managers over a real TCP connection. Peer listens on a free loopback port and
 * has the game's SocketClient connect to it. It then speaks the game's packet format, writing
 * pushes and reading the requests the game sends. Replies are pushed under the request's own
 * route. Each test resets the engine, adds only the components its job needs, and steps frames
 * until the UI or data show the pushed content.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MyNet;
using UnityEngine;
using Xunit;

// The game's managers reached as the jobs reach them: chat and blacklist, sign-in, notes, the ini
// tables, the carousel, the counted events. Replies and pushes come from a loopback peer through the
// game's own socket and dispatch.
public class ManagersTests
{
    /// <summary>
    /// Holds the server end of the connection; the game's SocketClient singleton is the client end.
    /// </summary>
    sealed class Peer : IDisposable
    {
        readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;

        public Peer()
        {
            // The listener starts before Connect so the game's connection is queued;
            // AcceptTcpClient then blocks until it is taken.
            m_listener.Start();
            Assert.True(SocketClient.Instance.Connect("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port));
            m_client = m_listener.AcceptTcpClient();
            m_stream = m_client.GetStream();
            // A two-second read timeout makes Next fail instead of hanging when the game sends
            // nothing.
            m_stream.ReadTimeout = 2000;
        }

        public void Push(string route, string json)
        {
            // Encoded the way server messages are: the route's numeric code, a Push packet with id
            // 0, and the body encoded for that route.
            int code = BodyCodec.RouteCode(route);
            new Packet(Packet.Push, 0, code, BodyCodec.Encode(code, new JSONObject(json), false)).Write(m_stream);
        }

        // the next request the game sent: route and body
        public (string route, SimpleJSON.JSONNode body) Next()
        {
            Packet p;
            // Heartbeats the game sends on its own are skipped, so callers see only real requests.
            do { p = Packet.Read(m_stream); } while (p.Type == Packet.Heartbeat);
            return (BodyCodec.RouteName(p.Route), BodyCodec.Decode(p.Route, p.Body, true));
        }

        public void Dispose()
        {
            // The game disconnects first, then the accepted socket and the listener close, freeing
            // the port.
            SocketClient.Instance.Disconnect();
            m_client.Close();
            m_listener.Stop();
        }
    }

    // frames until the condition holds (the socket thread hands what it read to the next frame)
    static void Until(Func<bool> done)
    {
        // At most 200 frames with 5 ms sleeps between them; the final assert reports a condition
        // that never came true.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Engine.Frame(1f / 30f);
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    static MainPlayerController Player(int userId)
    {
        var go = new GameObject("Player");
        // Left inactive, so Unity runs none of the controller's lifecycle methods. Only Instance
        // and m_iUserId are needed, and Instance is set by hand.
        go.SetActive(false);
        var mpc = go.AddComponent<MainPlayerController>();
        MainPlayerController.Instance = mpc;
        mpc.m_iUserId = userId;
        return mpc;
    }

    [Fact]
    public void ABlacklistedPlayersRoomChatIsDroppedUntilTheBlackIsRemoved()
    {
        Engine.Reset();
        Player(1);
        new GameObject("Score").AddComponent<ScoreMgr>();
        var list = new GameObject("ChatList").AddComponent<UIChatList>();
        new GameObject("Label").AddComponent<UIChatLabel>().transform.parent = list.transform;
        var roomGo = new GameObject("RoomChat");
        // The room chat is wired to its list while inactive, so m_ChatTextList is set before
        // activation runs its setup.
        roomGo.SetActive(false);
        var room = roomGo.AddComponent<RoomChatControl>();
        room.m_ChatTextList = list;
        roomGo.SetActive(true);
        // Player 7, "Bad", is added to the fight's player list so the room knows him when he is
        // picked.
        new GameObject("Fight").AddComponent<FightGameController>().AddPlayerToList(7, 1, "Bad", 0);
        AdminTools.Instance.RemoveAllBlackList();
        // Earlier tests in the same process can leave blacks and friends behind, and these lists
        // are shared.
        AdminTools.Instance.m_ListFriends.Clear();    // friends of earlier tests in this process
        using var peer = new Peer();

        peer.Push("pvp.chat.room", "{\"user_id\":7,\"nick_name\":\"Bad\",\"content\":\"spam\"}");
        Until(() => list.getParaph().size == 1);
        // The extra frame lets the label's text catch up with the paragraph just added.
        Engine.Frame(1f / 30f);
        Assert.Equal("Bad:spam", list.textLabel.text);

        // the host picks the line's player and blacks him out
        room.m_User_id = 7;
        new GameObject("AddBlack").AddComponent<RoomChataddBlack>().SendMessage("OnClick");
        // Clicking add-black stores player 7 with his name "Bad".
        Assert.Equal("Bad", AdminTools.Instance.m_ListBlacks.Find(b => b.FriendsId == 7).FriendsName);
        peer.Push("pvp.chat.room", "{\"user_id\":7,\"nick_name\":\"Bad\",\"content\":\"more\"}");
        peer.Push("pvp.chat.private", "{\"user_id\":7,\"nick_name\":\"Bad\",\"content\":\"psst\"}");
        peer.Push("pvp.chat.room", "{\"user_id\":8,\"nick_name\":\"Ann\",\"content\":\"hi\"}");
        Until(() => list.getParaph().size == 2);
        Engine.Frame(1f / 30f);
        // Bad's room line and his private line are both dropped, so only Ann's line makes the
        // second paragraph.
        Assert.Equal("Bad:spam\nAnn:hi", list.textLabel.text);

        // the friends screen takes him off the blacklist
        var unblack = new GameObject("RemoveBlack").AddComponent<RemoveBlackRelation>();
        unblack.ChangeTabBtn = new GameObject("Row").AddComponent<ChangeTabButton>();
        unblack.ChangeTabBtn.m_iFriendsId = 7;
        unblack.RemoveBlack();
        peer.Push("pvp.chat.room", "{\"user_id\":7,\"nick_name\":\"Bad\",\"content\":\"back\"}");
        // After removal, Bad's next room line shows again as a third paragraph.
        Until(() => list.getParaph().size == 3);
    }

    [Fact]
    public void APrivateChatShowsTheFetchedSentAndPushedLinesOfItsPartnerOnly()
    {
        Engine.Reset();
        Player(1);
        new GameObject("UI Root").AddComponent<UIMgr>();
        Engine.Frame(1f / 30f);
        var chats = ChatData.Instance();
        chats.clearAllDialog();
        chats.allMsg.Clear();
        // A dialog with user 8 is made current before DialogCtrl starts, so its activation asks
        // for user 8's notes.
        chats.updateDialog(8, 2, "Ann", string.Empty, string.Empty, -1);
        chats.curUserId = 8;
        using var peer = new Peer();
        var _ = ChatNet.Instance();

        var go = new GameObject("Dialog");
        // The view and input are wired while the object is inactive, then activated so its setup
        // runs with them in place.
        go.SetActive(false);
        var dialog = go.AddComponent<DialogCtrl>();
        dialog.m_ChatView = new GameObject("View").AddComponent<UIChatView>();
        dialog.m_Input = new GameObject("Input").AddComponent<UIInput>();
        go.SetActive(true);
        Engine.Frame(1f / 30f);
        var asked = peer.Next();
        // The first request is paper.read for user 8; its reply, pushed under the same route, adds
        // one line to the view.
        Assert.Equal(("gamelogic.paper.read", 8), (asked.route, asked.body.GetField("user_id").n));
        peer.Push("gamelogic.paper.read", "{\"paper\":[{\"user_id\":8,\"send_name\":\"Ann\",\"avatar_id\":2,\"content\":\"hi\",\"send_time\":\"10:00\"}]}");
        var view = dialog.m_ChatView.transform;
        Until(() => view.childCount == 1);

        dialog.m_Input.value = "yo";
        dialog.SendMsg();
        var sent = peer.Next();
        // SendMsg sends the input text to the current partner by to_user_id.
        Assert.Equal(("gamelogic.paper.send", 8, "yo"), (sent.route, sent.body.GetField("to_user_id").n, sent.body.GetField("content").str));
        peer.Push("gamelogic.paper.send", "{\"result\":0,\"send_time\":\"10:01\"}");
        Until(() => view.childCount == 2);
        // The success reply adds the sent line and empties the input.
        Assert.Equal("", dialog.m_Input.value);

        // a note from someone else waits in its own dialog
        peer.Push("OnNewPaper", "{\"user_id\":9,\"send_name\":\"Bob\",\"avatar_id\":3,\"content\":\"hey\",\"send_time\":\"10:02\"}");
        peer.Push("OnNewPaper", "{\"user_id\":8,\"send_name\":\"Ann\",\"avatar_id\":2,\"content\":\"ok\",\"send_time\":\"10:03\"}");
        // Bob's note goes to its own dialog, so Ann's view only grows to three lines.
        Until(() => view.childCount == 3);
        // Ann's avatar_id 2 picks the head sprite with the 02 suffix.
        Assert.Equal("img_touxiang_02", view.GetChild(2).Find("head").GetComponent<UISprite>().spriteName);
        // Dialogs keep the order they were made in, 8 then 9.
        Assert.Equal(new[] { 8, 9 }, chats.allDlgList.ConvertAll(d => d.userID).ToArray());
        Assert.Equal((1, 0), (chats.SearchDailog(8).hasNew, chats.SearchDailog(9).hasNew));
        // Ann's message list indexes allMsg; the sent line has type 1, and the fetched and pushed
        // lines have type 0.
        Assert.Equal(new[] { 0, 1, 0 }, chats.SearchDailog(8).msgList.ConvertAll(i => chats.allMsg[i].type).ToArray());
    }

    [Fact]
    public void ASignInReplyMarksTodayAndMovesThePanelToTheNextDay()
    {
        Engine.Reset();
        new GameObject("UI Root").AddComponent<UIMgr>();
        Engine.Frame(1f / 30f);
        GameMessageMgr.Instance.xinSignDay = 2;
        GameMessageMgr.Instance.SignState = 0;
        var panel = new GameObject("Sign").AddComponent<SignRootNode>();
        // With xinSignDay 2 and SignState 0, the panel starts on state 3.
        Assert.Equal(3, panel.tempState);
        var sign = UISignButtonNet.Instance;

        using var peer = new Peer();
        peer.Push("gamelogic.signin.submit", "{\"result\":0,\"item_id\":5,\"count\":20,\"day\":3,\"continuous\":4,\"cumulative\":9}");
        // The handled reply sets SignState to 1.
        Until(() => GameMessageMgr.Instance.SignState == 1);

        // The panel moves one day on, from 3 to 4, and takes the continuous and cumulative counts
        // and the reward item and count from the reply.
        Assert.Equal(4, panel.tempState);
        Assert.Equal((4, 9), (panel.mContinuousCount, panel.mCumulativeCount));
        Assert.Equal((5, 20), (sign.resultitemIds, sign.resultcounts));

        // the panel has seven days
        peer.Push("gamelogic.signin.submit", "{\"result\":0,\"item_id\":5,\"count\":20,\"day\":9}");
        // A day of 9 still leaves the panel on its last state, 7.
        Until(() => panel.tempState == 7);
    }

    [Fact]
    public void MailboxNotesAreListedOnePerSenderNewestFirstAndFiledInEachHistory()
    {
        Engine.Reset();
        // A fresh user folder, so the note files SmallPaperFileCtrl writes start empty; it is
        // deleted at the end.
        string dir = Path.Combine(Path.GetTempPath(), "notes-" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dir);
        CreateLogInArchive.Instance.UserfolderPath = dir;
        Player(1);
        new GameObject("UI Root").AddComponent<UIMgr>();
        var box = new GameObject("XinXi").AddComponent<MsgMana>();
        var grid = new GameObject("PaperGrid");
        grid.AddComponent<UIGrid>();
        grid.AddComponent<PaperGrid>();
        using var peer = new Peer();
        Engine.Frame(1f / 30f);
        // The first frame starts the mailbox, which asks for the notes list.
        Assert.Equal("gamelogic.message.chat", peer.Next().route);

        // Referenced so the MessageNet singleton exists before its reply is pushed.
        var _ = MessageNet.m_Instance;
        peer.Push("gamelogic.message.chat", "[" +
            "{\"index_id\":11,\"user_id\":8,\"nick_name\":\"Ann\",\"avatar_id\":1,\"content\":\"a\",\"send_time\":\"d\",\"send_time2\":\"t\"}," +
            "{\"index_id\":13,\"user_id\":9,\"nick_name\":\"Bob\",\"avatar_id\":2,\"content\":\"b\",\"send_time\":\"d\",\"send_time2\":\"t\"}," +
            "{\"index_id\":12,\"user_id\":8,\"nick_name\":\"Ann\",\"avatar_id\":1,\"content\":\"c\",\"send_time\":\"d\",\"send_time2\":\"t\"}]");
        Until(() => grid.transform.childCount == 2);

        // Ann sent 11 and 12, Bob sent 13. That gives one row per sender, and Bob's newer index 13
        // puts his row first.
        Assert.Equal(new[] { 9, 8 }, new[] { grid.transform.GetChild(0).GetComponent<PaperItem>().user_id, grid.transform.GetChild(1).GetComponent<PaperItem>().user_id });
        Assert.Equal(2, SmallPaperFileCtrl.Instance.GetSmallPaperMailNum(8));
        // Both of Ann's notes are filed in her history in index order, "a" then "c".
        Assert.Equal(new[] { "a", "c" }, SmallPaperFileCtrl.Instance.ReadFile(8).ConvertAll(p => p.m_Content));
        SmallPaperFileCtrl.Instance.ClearSmallPaperBag(8);
        // Clearing her history drops the count to zero.
        Assert.Equal(0, SmallPaperFileCtrl.Instance.GetSmallPaperMailNum(8));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TheRoomEmoticonPickerIsLaidOutFromItsIniTable()
    {
        Engine.Reset();
        var picker = new GameObject("BiaoQing").AddComponent<CreateRoomBiaoQing>();
        picker.m_obj = picker.gameObject;
        Engine.Frame(1f / 30f);

        // Twelve icons are made from the table.
        Assert.Equal(12, picker.transform.childCount);
        var seventh = picker.transform.GetChild(6);
        Assert.Equal("Bq_butt_7", seventh.GetComponent<UISprite>().spriteName);
        // The seventh icon (index 6) sits at column 2, row 1 of a grid starting at (-194, 158)
        // with 70-unit steps, so each row holds four icons: 6 = 1 × 4 + 2.
        Assert.Equal(new Vector3(-194 + 2 * 70, 158 - 70, 0), seventh.localPosition);
    }

    [Fact]
    public void TheRoleCarouselCentresTheModelNearestThePanelOrigin()
    {
        Engine.Reset();
        var panel = new GameObject("Panel").AddComponent<UIPanel>();
        var root = new GameObject("Roles");
        root.SetActive(false);
        root.transform.parent = panel.transform;
        for (int i = 0; i < 3; i++)
        {
            var model = new GameObject("Role" + i);
            model.AddComponent<Animator>();
            model.AddComponent<RoleSelectAnimationController>();
            model.transform.parent = root.transform;
            // Models sit at x 0, 300 and 600 under the panel.
            model.transform.localPosition = new Vector3(300 * i, 0, 0);
        }
        var carousel = root.AddComponent<ChooseModelController>();
        panel.transform.localPosition = new Vector3(-280, 0, 0);
        root.SetActive(true);
        Engine.Frames(60);
        // With the panel at -280, model 1 lands at x 20, the nearest to the origin, so the
        // carousel moves the panel to -300 to centre it.
        Assert.Equal(-300f, panel.transform.localPosition.x, 2);
        carousel.PlayChosen();
        Assert.True(root.transform.GetChild(1).GetComponent<Animator>().GetBool("Chosen"));
        // PlayChosen sets Chosen on the centred model's Animator and leaves that Animator
        // disabled.
        Assert.False(root.transform.GetChild(1).GetComponent<Animator>().enabled);
    }

    [Fact]
    public void ALikeInTheRankingIsSentOnceAndItsButtonHidden()
    {
        Engine.Reset();
        new GameObject("UI Root").AddComponent<UIMgr>();
        Engine.Frame(1f / 30f);
        var like = new GameObject("DianZan").AddComponent<DianZanClick>();
        like.item = new GameObject("Row").AddComponent<MeiLiItem>();
        like.item.user_id = 8;

        using var peer = new Peer();
        like.gameObject.SendMessage("OnClick");
        // The click sends praise naming the row's user_id, 8.
        var sent = peer.Next();

        Assert.Equal("gamelogic.friend.praise", sent.route);
        Assert.Equal(8, sent.body.GetField("friend_user_id").n);
        // The button hides itself after the one send.
        Assert.False(like.gameObject.activeSelf);
    }
}
