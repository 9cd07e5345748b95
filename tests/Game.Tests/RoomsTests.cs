// The PvP rooms as a player reaches them: the lobby's Pvp page, the game server (enterPvp, searchRoom) and the fight
// server it names, each a server stand-in on a loopback port; the scenes the host builds.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so the constructor resets the world before each test
/// and Dispose tears it down after. Each test first calls Lobby to start both servers and reach the
/// Pvp page, then drives the client only by clicks, typed input, server pushes and frames. It
/// checks both the scene and the lines each server printed.
/// </summary>
public class RoomsTests : IDisposable
{
    /// <summary>
    /// A new directory for each test instance, named from a Guid in "N" form, so one test's saved
    /// data never reaches another. It is handed over through GAME_DATA_DIR here and cleared again
    /// in Dispose.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "rooms-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Both stay null until Lobby runs, which is why Dispose checks each one before disposing it.
    /// </summary>
    GameServerProcess m_main, m_fight;


    public RoomsTests()
    {
        // Set before Engine.Reset and Program.Start run, so anything they read from this variable
        // points at this test's empty directory.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        // Drops the socket an earlier test left open before its handler data is cleared, so no
        // late reply lands in the new world.
        MyNet.SocketClient.Instance.Disconnect();
        MyNet.GameMsgHandler.Instance.ClearAllData();    // offline again (an earlier test's enter was answered)
        // handlers that earlier worlds' rooms left with the dispatcher, and the old AdminTools' (invitation, friend list)
        var handlers = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MyNet.GameMsgHandler.CustomHandler>>)typeof(MyNet.GameMsgHandler)
            .GetField("m_Handlers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MyNet.GameMsgHandler.Instance);
        // The `o == null` test uses UnityEngine.Object's overloaded equality, which is true for a
        // destroyed object even though the reference itself is not null. Only handlers whose
        // target was destroyed by Engine.Reset are removed; handlers on live objects or plain C#
        // objects stay registered.
        foreach (var list in handlers.Values) list.RemoveAll(h => h.Target is UnityEngine.Object o && o == null);
        // Runs while the old instance is still reachable, before its static holder is nulled
        // below; the next access, Init in Lobby, then builds a fresh one.
        AdminTools.Instance.UnInit();
        // the lazy holders of the old world's panels, the app status (in a room or not) and the friend list start over
        foreach (Type t in new[] { typeof(DaTingCtrl), typeof(UILaBa), typeof(ChatStore), typeof(AdminTools) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The `global::` prefix is needed because this class has a method named Lobby, which would
        // otherwise hide the Lobby type. It is called again in Dispose.
        global::Lobby.FreshTips();
        // Started last, once the sockets, handlers and static holders are all back to their empty
        // state.
        Program.Start();
    }

    /// <summary>
    /// The order matters: frames run while both servers are still up, then the client disconnects,
    /// and only then are the servers disposed. m_fight is checked on its own because Lobby sets it
    /// before m_main, so a failure in between leaves m_main null.
    /// </summary>
    public void Dispose()
    {
        Engine.Frames(30);
        MyNet.SocketClient.Instance.Disconnect();
        if (m_main != null) m_main.Dispose();
        if (m_fight != null) m_fight.Dispose();
        global::Lobby.FreshTips();
        // Cleared so that test classes run later do not inherit this directory.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    /// <summary>
    /// Prefix of every waiting-room path; tests append seat paths such as "Seat1/RealPic/Name" to
    /// it.
    /// </summary>
    const string W = "UI Root/WaitingRoom(Clone)/WaitingUI/";
    const string Tip = "UI Root/Tips(Clone)/GameObject/Tips";
    /// <summary>
    /// A bare table entry with no braces of its own, spliced into a fight table as "{ " + Robot +
    /// ... }. It answers addRobot with an empty reply, then pushes an updateBroadcast that seats
    /// user 900, "Robo", with bot 1.
    /// </summary>
    const string Robot = @"""pvp.room.addRobot"": { ""reply"": {}, ""pushes"": [ { ""route"": ""pvp.room.updateBroadcast"",
        ""body"": { ""result"": 0, ""user_id"": 900, ""nick_name"": ""Robo"", ""avatar_id"": 2, ""attachment"": ""2;0,0,0;-1;-1;"", ""bot"": 1 } } ] }";
    /// <summary>
    /// Quick room 12, type 0, num 1. Host 7 is this test's player and the players map is empty, so
    /// the player waits alone.
    /// </summary>
    const string Alone = @"{ ""room_id"": 12, ""type"": 0, ""num"": 1, ""host_user_id"": 7, ""players"": {} }";
    // Bob's private room 345, as the fight server answers a join (action 0) or a leave (action 1: result 1)
    const string Join = @"""pvp.room.updateSend"": { ""reply"": { ""result"": ""$action"", ""room_id"": ""$room_id"", ""num"": 2, ""type"": 1, ""host_user_id"": 8,
        ""players"": { ""0"": { ""user_id"": 8, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""ready"": 0, ""attachment"": ""1;0,0,0;-1;-1;"" } } } }";
    /// <summary>
    /// PORT is only replaced in the main server's table (see Lobby), so this reply works only
    /// inside a main table. After the replacement the port is a bare JSON number.
    /// </summary>
    const string Room345 = @"{ ""rooms"": [ { ""room_id"": 345, ""room_name"": ""r"", ""pattern"": 0, ""host"": ""127.0.0.1"", ""port"": PORT } ] }";

    // player 7 in the online lobby, on the game server (whose enterPvp names the fight server), as after login
    void Lobby(string main, string fight)
    {
        // The fight server is started first because its port fills PORT in the main table. For
        // example, with fight port 50123, `"port": PORT` becomes `"port": 50123`.
        m_fight = new GameServerProcess(fight);
        m_main = new GameServerProcess(main.Replace("PORT", m_fight.Port.ToString()));
        Assert.True(MyNet.SocketClient.Instance.ConnectMainSvr("127.0.0.1", m_main.Port));
        // User 7 and token "tk1" are what the fight server later sees in systemCreate (asserted in
        // the quick-match test).
        MainPlayerController.Instance.m_iUserId = 7;
        MainPlayerController.Instance.m_strToken = "tk1";
        // Online mode; the room flow below depends on it not being the single-player model.
        GameMessageMgr.Instance.mIsSingleModel = false;
        AdminTools.Instance.Init();    // the data load's: the invitation's handler, the friend list (getFriendRank)
        Assert.True(Until(() => m_main.Printed("<- gamelogic.rank.getFriendRank")));    // the server has this client (pushes reach it)
        // One frame is run after the change so the DaTing clone exists before Click looks up its
        // Pvp button; GameObject.Find returns null for missing or inactive objects.
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        Engine.Frame(1f / 30);
        Click("UI Root/DaTing(Clone)/Pvp");
    }

    /// <summary>
    /// Builds the whole main table. `more` must begin with a comma, because it is appended after
    /// the enterPvp entry's closing brace and before the table's final " }".
    /// </summary>
    static string EnterPvp(string more = "") { return @"{ ""gamelogic.room.enterPvp"": { ""reply"": { ""host"": ""127.0.0.1"", ""port"": PORT } }" + more + " }"; }

    /// <summary>
    /// After notifying, one frame of 1/30 s runs, so the click's first effects show before the next
    /// lookup.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    /// <summary>
    /// Throws if the path is not found, which is why the tests guard it with Shown(...) &amp;&amp;
    /// Label(...).
    /// </summary>
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// True only for an active object, since GameObject.Find skips inactive ones.
    /// </summary>
    static bool Shown(string path) { return GameObject.Find(path) != null; }
    /// <summary>
    /// Each poll advances the game one 1/30 s frame before checking. The direct Wait calls pass 10
    /// and run no frames, because they only read server output.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 30); }

    [Fact]
    public void QuickMatchSeatsARobotAfterFiveSecondsAloneAndQuitGoesBackToTheLobby()
    {
        // The updateSend reply echoes the request's action as its result, so the leave below
        // (action 1) gets result 1.
        Lobby(EnterPvp(), "{ " + Robot + @", ""pvp.room.systemCreate"": { ""reply"": " + Alone + @" },
            ""pvp.room.updateSend"": { ""reply"": { ""result"": ""$action"" } } }");
        Click("UI Root/ChooseModel(Clone)/Speed");
        Assert.True(Until(() => Shown(W + "Seat0/RealPic/mine")));
        Assert.Equal(GAMETYPE.SPEED_MODE, MainPlayerController.Instance.m_GameType);    // the race to come: FightMain's
        // The Speed choice sends enterPvp with type 1, while the fight server's systemCreate
        // request, asserted next, carries type 0.
        Assert.True(GameServerProcess.Wait(() => m_main.Printed("gamelogic.room.enterPvp {\"type\":1,\"private\":0,\"room_id\":0}"), 10));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.systemCreate {\"type\":0,\"user_id\":7,\"token\":\"tk1\""), 10));
        Assert.False(Shown("UI Root/DaTing(Clone)"));
        // Checked right after the player enters: no robot has been asked for yet.
        Assert.False(m_fight.Printed("pvp.room.addRobot"));
        Assert.True(Until(() => Shown(W + "Seat1/RealPic/Name") && Label(W + "Seat1/RealPic/Name") == "Robo"));
        Assert.True(Shown(W + "Seat1/Ready"));    // a robot is ready at once
        // Game time has passed five seconds by the time the robot sits, matching the test's name.
        Assert.True(Time.time >= 5);

        Click(W + "Close");
        Assert.True(Until(() => Shown("UI Root/DaTing(Clone)")));
        // The leave names room 12, the id from the systemCreate reply.
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":12,\"action\":1"), 10));
        Assert.False(Shown("UI Root/WaitingRoom(Clone)"));
        Assert.Equal(APPSTATUS.UI, AdminTools.Instance.GetGameStatus());
    }

    [Fact]
    public void APrivateRoomInvitesAFriendAndItsHostKicksAPlayer()
    {
        // Ann (21) comes from the main server's friend ranking. The fight server's requestLogin
        // lists her among the friends the invite page marks online, and its kick reply pushes a
        // result-1 broadcast for the kicked user.
        Lobby(EnterPvp(@", ""gamelogic.rank.getFriendRank"": { ""reply"": { ""array"": [ { ""user_id"": 21, ""nick_name"": ""Ann"", ""max_score"": 12345 } ] } }"),
            @"{ ""pvp.room.privateCreate"": { ""reply"": { ""room_id"": 345 } },
            ""gamelogic.friend.requestLogin"": { ""reply"": { ""friends"": [ { ""user_id"": 21 } ] } },
            ""pvp.room.kick"": { ""reply"": { ""user_id"": ""$user_id"" }, ""pushes"": [ { ""route"": ""pvp.room.updateBroadcast"", ""body"": { ""result"": 1, ""user_id"": ""$user_id"", ""host_user_id"": 7 } } ] } }");
        // The friend list has to hold Ann before the invite page is opened.
        Assert.True(Until(() => AdminTools.Instance.IsInFriendList(21)));
        Click("UI Root/ChooseModel(Clone)/CreatePrivate");
        const string C = "UI Root/CreatePrivateRoom(Clone)/";
        Assert.NotEqual("", Label(C + "RoomName/Label"));    // a random name and password
        Assert.Equal(5, Label(C + "Password/Label").Length);
        Click(C + "Speed");
        Click(C + "Create");
        // Room 345 is shown padded to four digits.
        Assert.True(Until(() => Shown(W + "RoomID/ID") && Label(W + "RoomID/ID") == "0345"));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.privateCreate {\"type\":1,"), 10));
        Assert.Equal(GAMETYPE.SPEED_MODE, MainPlayerController.Instance.m_GameType);
        // While the host sits alone, there is no ready count and the start button stays disabled.
        Assert.False(DatingReady.instance.NumObj.activeInHierarchy);    // no 30 s count for the host
        Assert.False(DatingReady.instance.GetComponent<UIButton>().enabled);

        Click(W + "InviteFriend");
        Assert.True(Until(() => Label("UI Root/Invite(Clone)/Scroll/Grid/0/NameLabel") == "Ann"));
        Assert.True(Shown("UI Root/Invite(Clone)/Scroll/Grid/0/Online"));
        Assert.False(Shown("UI Root/Invite(Clone)/Scroll/Grid/0/offline"));
        // Ann's max score of 12345 is shown with a thousands separator.
        Assert.Equal("12,345", Label("UI Root/Invite(Clone)/Scroll/Grid/0/ScoreLable"));
        Click("UI Root/Invite(Clone)/Scroll/Grid/0/Invite/Send");
        Assert.True(Until(() => m_fight.Printed("<- gamelogic.friend.invite {\"friend_user_id\":21,\"room_id\":345}")));
        Click("UI Root/Invite(Clone)/Close");

        // Type makes the fight server send this push unasked; result 0 seats Cid (23) in the next
        // free seat, Seat1.
        m_fight.Type("push pvp.room.updateBroadcast {\"result\":0,\"user_id\":23,\"nick_name\":\"Cid\",\"avatar_id\":1,\"attachment\":\"1;0,0,0;-1;-1;\"}");
        Assert.True(Until(() => Shown(W + "Seat1/RealPic/Name") && Label(W + "Seat1/RealPic/Name") == "Cid"));
        Click(W + "Seat1");    // the drop-down: not a friend, so add, card, gift and kick
        Assert.True(Shown(W + "Seat1/xiala/AddFriend") && Shown(W + "Seat1/xiala/KickOut"));
        Click(W + "Seat1/xiala/KickOut");
        // The kick's broadcast (result 1 for user 23) empties Seat1.
        Assert.True(Until(() => !Shown(W + "Seat1/RealPic")));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.kick {\"room_id\":345,\"user_id\":23}"), 10));
    }

    [Fact]
    public void SearchingARoomByIdJoinsItOnTheFightServerTheReplyNames()
    {
        // The searchRoom replies are used in order, one per request. The three Find clicks below
        // get an empty reply (no such room), then result 1 (room started), then room 345 on the
        // fight server.
        Lobby(EnterPvp(@", ""gamelogic.room.searchRoom"": { ""replies"": [ {}, { ""result"": 1 }, " + Room345 + " ] }"), "{ " + Join + " }");
        Click("UI Root/ChooseModel(Clone)/SearchPrivate");
        const string S = "UI Root/SearchPrivate(Clone)/Search/";
        // Types "0345" into the search box.
        Program.Run("type " + S + "Input 0345");
        Click(S + "Find");
        Assert.True(Until(() => Shown(S + "bg/noroomid")));
        Click(S + "Find");
        Assert.True(Until(() => Shown(S + "bg/roomfull")));
        Assert.Equal("该房间已开始游戏，请更换房间或者稍后再试！", Label(S + "bg/roomfull"));
        Click(S + "Find");
        Assert.True(Until(() => Shown(W + "Seat0/RealPic/Name") && Label(W + "Seat0/RealPic/Name") == "Bob"));
        // The main server gets the id as the typed string "0345"; the join on the fight server
        // uses the number 345.
        Assert.True(GameServerProcess.Wait(() => m_main.Printed("<- gamelogic.room.searchRoom {\"room_id\":\"0345\"}"), 10));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":345,\"action\":0,\"user_id\":7"), 10));
        Assert.True(Shown(W + "Seat0/RealPic/mine"));    // Bob is the host
        // The joining player takes Seat1, after the host Bob.
        Assert.True(Shown(W + "Seat1/RealPic"));
        Assert.Equal("0345", Label(W + "RoomID/ID"));
        Assert.False(Shown("UI Root/SearchPrivate(Clone)"));
    }

    [Fact]
    public void AnAcceptedInvitationJoinsTheRoomAndTheHostsKickSendsThePlayerBack()
    {
        // searchRoom answers the first accepted invitation with an empty reply and the second with
        // room 345. connector.main.enter is answered for the return to the game server after the
        // kick.
        Lobby(EnterPvp(@", ""gamelogic.room.searchRoom"": { ""replies"": [ {}, " + Room345 + @" ] }, ""connector.main.enter"": { ""reply"": { ""result"": 0 } }"), "{ " + Join + " }");
        m_main.Type("push OnInvite {\"nick_name\":\"Bob\",\"room_id\":345}");
        Assert.True(Until(() => Shown("UI Root/InviteTip1(Clone)/Yes")));
        Assert.Equal("Bob", Label("UI Root/InviteTip1(Clone)/NameLabel"));
        Click("UI Root/InviteTip1(Clone)/Yes");    // the room is gone
        Assert.True(Until(() => Shown(Tip) && Label(Tip) == "该房间已不存在！"));
        m_main.Type("push OnInvite {\"nick_name\":\"Bob\",\"room_id\":345}");
        Assert.True(Until(() => Shown("UI Root/InviteTip1(Clone)/Yes")));
        Click("UI Root/InviteTip1(Clone)/Yes");
        Assert.True(Until(() => Shown(W + "Seat0/RealPic/Name") && Label(W + "Seat0/RealPic/Name") == "Bob"));
        Assert.Equal(APPSTATUS.FIGHTROOM, AdminTools.Instance.GetGameStatus());

        // A kick pushed for user 7, this player, with no request from the client.
        m_fight.Type("push pvp.room.kick {\"user_id\":7}");
        Assert.True(Until(() => Shown("UI Root/TiChuRoom(Clone)")));
        // The kicked player still sends its own leave (action 1) for room 345.
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":345,\"action\":1"), 10));
        Assert.True(Shown("UI Root/DaTing(Clone)"));
        Assert.True(Until(() => m_main.Printed("<- gamelogic.information.getUserInfo {\"player_id\":8}")));    // the host's card
        // back on the game server (its enter answered): no new data load, which would end in the lobby page over the notice
        Assert.True(Until(() => m_main.Printed("-> reply connector.main.enter")));
        Engine.Frames(30);
        Assert.True(Shown("UI Root/TiChuRoom(Clone)"));
        Assert.False(m_main.Printed("gamelogic.task.list"));
    }

    // a quick room where Ann (21) already waits
    const string WithAnn = @"""pvp.room.systemCreate"": { ""reply"": { ""room_id"": 12, ""type"": 0, ""num"": 2, ""host_user_id"": 7,
        ""players"": { ""0"": { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""ready"": 0, ""attachment"": ""2;0,0,0;-1;-1;"" } } } }";

    [Fact]
    public void ReadyThenTheCountdownHandsTheRoomsMapToTheRace()
    {
        // pvpReadyBc replies for user 7 with the request's action echoed; pvpLoadEnd has an empty
        // reply.
        Lobby(EnterPvp(), "{ " + WithAnn + @", ""pvp.gamepvp.pvpReadyBc"": { ""reply"": { ""user_id"": 7, ""action"": ""$action"" } },
            ""pvp.gamepvp.pvpLoadEnd"": { ""reply"": {} } }");
        Click("UI Root/ChooseModel(Clone)/Item");
        Assert.True(Until(() => Shown(W + "Seat1/RealPic")));
        // Ann already waits in Seat0, so the joining player takes Seat1.
        Assert.Equal("Ann", Label(W + "Seat0/RealPic/Name"));
        Assert.True(DatingReady.instance.NumObj.activeInHierarchy);    // the 30 s count to get ready
        // Clicked through the instance because the test only holds DatingReady.instance, not its
        // path.
        UICamera.Notify(DatingReady.instance.gameObject, "OnClick", null);
        // Getting ready is sent as action 0.
        Assert.True(Until(() => m_fight.Printed("<- pvp.gamepvp.pvpReadyBc {\"action\":0}")));
        Assert.False(DatingReady.instance.NumObj.activeInHierarchy);
        Assert.Equal("Duiz_butt_04", DatingReady.instance.GetComponent<UIButton>().normalSprite);
        m_fight.Type("push pvp.gamepvp.pvpReadyBc {\"user_id\":21,\"action\":0}");
        Assert.True(Until(() => Shown(W + "Seat0/Ready")));

        // The countdown push's action steers the room: 1 starts the count, 0 calls it off, 2 hands
        // over mapData and starts loading, 3 shows the FuHuoDaoJiShi page, 4 opens the race
        // screen.
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":1}");
        Assert.True(Until(() => Shown(W + "RoomTime")));
        Assert.Equal("Wuj_text_03", GameObject.Find(W + "RoomTime").GetComponent<UISprite>().spriteName);
        // Leaving is blocked while the count runs.
        Assert.False(GameObject.Find(W + "Close").GetComponent<UIButton>().enabled);
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":0}");    // called off
        Assert.True(Until(() => !Shown(W + "RoomTime")));
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":1}");
        Assert.True(Until(() => Shown(W + "RoomTime")));
        Engine.Frames(40);    // one count runs: 2 after a second
        Assert.Equal("Wuj_text_02", GameObject.Find(W + "RoomTime").GetComponent<UISprite>().spriteName);
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":2,\"mapData\":\"1001_0,1002_0,\",\"FileId\":0}");
        Assert.True(Until(() => AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTGAMING));
        // The waiting room is moved out to x 10000 rather than destroyed.
        Assert.Equal(10000, GameObject.Find("UI Root/WaitingRoom(Clone)").transform.position.x);
        // Once loading ends, the client reports it with pvpLoadEnd.
        Assert.True(Until(() => m_fight.Printed("<- pvp.gamepvp.pvpLoadEnd")));
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":3}");
        Assert.True(Until(() => Shown("UI Root/FuHuoDaoJiShi(Clone)")));
        m_fight.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":4}");
        Assert.True(Until(() => Shown("UI Root/FightItemMain(Clone)")));    // the race's screen
    }

    // a seat's drop-down gives that player a gift: the gift page, the gift sent, its broadcast back flies the hearts
    [Fact]
    public void AGiftFromASeatsMenuIsSentAndItsHeartsFly()
    {
        // The fight server answers gift.send with result 0. Its room chat reply pushes the message
        // back as user 7, echoing the content and attachment.
        Lobby(EnterPvp(), "{ " + WithAnn + @", ""gamelogic.gift.send"": { ""reply"": { ""result"": 0 } }, ""pvp.chat.room"": { ""reply"": {},
            ""pushes"": [ { ""route"": ""pvp.chat.room"", ""body"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"", ""attachment"": ""$attachment"" } } ] } }");
        Click("UI Root/ChooseModel(Clone)/Item");
        Assert.True(Until(() => Shown(W + "Seat1/RealPic")));
        Click(W + "Seat0");    // Ann's
        Click(W + "Seat0/xiala/give");
        const string P = "UI Root/Present(Clone)/";
        Assert.True(Until(() => Shown(P + "Grids/Pet/PresentItem(Clone)")));
        Click(P + "Grids/Pet/PresentItem(Clone)");
        Click(P + "Send");
        Assert.Equal("Ann", Label(P + "SureFrame/FriendName"));
        Click(P + "SureFrame/Sure");
        // Gift 30002, type 0, goes to Ann (21), the owner of the seat whose menu was used.
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- gamelogic.gift.send {\"id\":30002,\"type\":0,\"to_user_id\":21"), 10));
        Transform me = Player.MainPlayer.runModel.transform;
        // Looks only at the direct children of the main player's run model for the heart effect.
        Func<bool> hearts = () => { foreach (Transform t in me) if (t.name == "Effect_aixin(Clone)") return true; return false; };
        Assert.True(Until(hearts));
        // 100 frames of 1/30 s are about 3.3 s, past the hearts' 3 s.
        Engine.Frames(100, 1f / 30);
        Assert.False(hearts());    // flown for 3 s, then gone
    }

    [Fact]
    public void APlayerNotReadyWithinThirtySecondsIsPutOutOfTheRoom()
    {
        Lobby(EnterPvp(), "{ " + WithAnn + @", ""pvp.room.updateSend"": { ""reply"": { ""result"": ""$action"" } } }");
        Click("UI Root/ChooseModel(Clone)/Speed");
        Assert.True(Until(() => Shown(W + "Seat1/RealPic")));
        // 870 frames of 1/30 s are 29 s of game time, so the 30 s ready count shows 1 or 2,
        // allowing for the frames already run.
        Engine.Frames(29 * 30, 1f / 30);
        Assert.InRange(int.Parse(DatingReady.instance.NumObj.GetComponent<UILabel>().text), 1, 2);    // the count shown
        Assert.True(Shown("UI Root/WaitingRoom(Clone)"));
        // Frames keep running until the count ends and the player is put out.
        Assert.True(Until(() => Shown(Tip)));
        Assert.Equal("你因为未准备而被踢出房间！", Label(Tip));
        Assert.True(Until(() => Shown("UI Root/DaTing(Clone)")));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":12,\"action\":1"), 10));
    }

    [Fact]
    public void AFailedMatchSaysSoAndLeavesTheFightServer()
    {
        // systemCreate fails with result 1. The client shows the failure tip, goes back to the
        // lobby and leaves with room_id 0, since no room was made.
        Lobby(EnterPvp(), @"{ ""pvp.room.systemCreate"": { ""reply"": { ""result"": 1 } }, ""pvp.room.updateSend"": { ""reply"": { ""result"": ""$action"" } } }");
        Click("UI Root/ChooseModel(Clone)/Item");
        Assert.True(Until(() => Shown(Tip) && Label(Tip) == "连接对战服务器失败 请重新登录"));
        Assert.True(Until(() => Shown("UI Root/DaTing(Clone)")));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":0,\"action\":1"), 10));
        // A failed match never asks for a robot.
        Assert.False(m_fight.Printed("pvp.room.addRobot"));
    }

    [Fact]
    public void APrivateRoomsHostMayStartOnlyWhenEveryoneElseIsReady()
    {
        Lobby(EnterPvp(), @"{ ""pvp.room.privateCreate"": { ""reply"": { ""room_id"": 345 } },
            ""pvp.gamepvp.pvpReadyBc"": { ""reply"": { ""user_id"": 7, ""action"": ""$action"" } } }");
        Click("UI Root/ChooseModel(Clone)/CreatePrivate");
        Click("UI Root/CreatePrivateRoom(Clone)/Create");
        Assert.True(Until(() => Shown(W + "RoomID/ID")));
        UIButton start = DatingReady.instance.GetComponent<UIButton>();
        // Two pushes seat Cid (23) in Seat1 and Dee (24) in Seat2.
        m_fight.Type("push pvp.room.updateBroadcast {\"result\":0,\"user_id\":23,\"nick_name\":\"Cid\",\"avatar_id\":1,\"attachment\":\"1;0,0,0;-1;-1;\"}");
        m_fight.Type("push pvp.room.updateBroadcast {\"result\":0,\"user_id\":24,\"nick_name\":\"Dee\",\"avatar_id\":1,\"attachment\":\"1;0,0,0;-1;-1;\"}");
        Assert.True(Until(() => Shown(W + "Seat2/RealPic")));
        m_fight.Type("push pvp.gamepvp.pvpReadyBc {\"user_id\":23,\"action\":0}");
        Assert.True(Until(() => Shown(W + "Seat1/Ready")));
        // Only one of the two guests is ready, so the host's start stays disabled.
        Assert.False(start.enabled);    // Dee is not ready
        m_fight.Type("push pvp.gamepvp.pvpReadyBc {\"user_id\":24,\"action\":0}");
        Assert.True(Until(() => start.enabled));
        Assert.True(DatingReady.instance.m_tipstart.enabled);
        UICamera.Notify(start.gameObject, "OnClick", null);
        // The host's start sends the same pvpReadyBc action 0 that a player's ready sends, and the
        // button disables itself again.
        Assert.True(Until(() => m_fight.Printed("<- pvp.gamepvp.pvpReadyBc {\"action\":0}")));
        Assert.False(start.enabled);
    }

    [Fact]
    public void ARealPlayerJoiningTakesTheRobotsSeat()
    {
        // This fight table has no updateSend entry; the test never leaves the room.
        Lobby(EnterPvp(), "{ " + Robot + @", ""pvp.room.systemCreate"": { ""reply"": " + Alone + " } }");
        Click("UI Root/ChooseModel(Clone)/Speed");
        Assert.True(Until(() => Shown(W + "Seat1/RealPic/Name") && Label(W + "Seat1/RealPic/Name") == "Robo"));
        // AIOpen is set while the robot holds a seat.
        Assert.True(CheckEnv.Instance.AIOpen);
        // A real player's broadcast takes Seat1 from the robot.
        m_fight.Type("push pvp.room.updateBroadcast {\"result\":0,\"user_id\":21,\"nick_name\":\"Ann\",\"avatar_id\":2,\"attachment\":\"2;0,0,0;-1;-1;\"}");
        Assert.True(Until(() => Label(W + "Seat1/RealPic/Name") == "Ann"));
        Assert.False(CheckEnv.Instance.AIOpen);
        Assert.False(Shown(W + "Seat1/Ready"));
        // The player list ends up as 7 and 21 only; the robot is not kept.
        Assert.Equal(new[] { 7, 21 }, FightGameController.Instance.m_PlayerList.ConvertAll(p => p.PlayerId).ToArray());
    }

    [Fact]
    public void AFullPrivateRoomIsNotEntered()
    {
        // searchRoom has a single reply naming room 345, and the fight server answers the join
        // with result 3.
        Lobby(EnterPvp(@", ""gamelogic.room.searchRoom"": { ""reply"": " + Room345 + " }"), @"{ ""pvp.room.updateSend"": { ""reply"": { ""result"": 3 } } }");
        Click("UI Root/ChooseModel(Clone)/SearchPrivate");
        Program.Run("type UI Root/SearchPrivate(Clone)/Search/Input 0345");
        Click("UI Root/SearchPrivate(Clone)/Search/Find");
        // The result-3 join sets RoomFull to 11.
        Assert.True(Until(() => CheckEnv.Instance.RoomFull == 11));
        Assert.True(GameServerProcess.Wait(() => m_fight.Printed("<- pvp.room.updateSend {\"room_id\":345,\"action\":0"), 10));
        // Ten more frames pass without a waiting room opening, and the status stays in the UI.
        Engine.Frames(10, 1f / 30);
        Assert.False(Shown("UI Root/WaitingRoom(Clone)"));
        Assert.Equal(APPSTATUS.UI, AdminTools.Instance.GetGameStatus());
    }
}
