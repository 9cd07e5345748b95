// The PvP race as a player runs it: from the room's countdown, through the scenes the host builds and the server
// stand-in on a loopback port (it is the fight server too).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : IDisposable
{
    readonly string m_data = Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_main, m_server;    // the game server; the fight server (m_server) that its enterPvp names

    public RaceTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        AdminTools.Instance.UnInit();    // the old one's invitation handler
        foreach (Type t in new[] { typeof(DaTingCtrl), typeof(UILaBa), typeof(ChatStore), typeof(AdminTools) })
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // the item table and effects of an earlier world
        typeof(FightItemEffect).GetField("RealInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // handlers that the rooms and race screens of earlier worlds left with the dispatcher (one world in the game)
        var handlers = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MyNet.GameMsgHandler.CustomHandler>>)typeof(MyNet.GameMsgHandler)
            .GetField("m_Handlers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MyNet.GameMsgHandler.Instance);
        foreach (var list in handlers.Values) list.RemoveAll(h => h.Target is UnityEngine.Object o && o == null);
        Program.Start();
    }

    public void Dispose()
    {
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        if (m_main != null) m_main.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // a rival in the room: Bob, user 9, role 1
    const string Room = @"""pvp.room.systemCreate"": { ""reply"": { ""room_id"": 12, ""num"": 2, ""type"": 0, ""host_user_id"": 9,
        ""players"": { ""0"": { ""user_id"": 9, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""ready"": 1, ""attachment"": ""1;-1,-1,-1;0;0;"" } } } }";
    // ready: the server's answer; all loaded: the last two steps of the countdown
    const string Countdown = @"""pvp.gamepvp.pvpReadyBc"": { ""reply"": { ""user_id"": 7, ""action"": ""$action"" } },
        ""pvp.gamepvp.pvpLoadEnd"": { ""reply"": {}, ""pushes"": [
          { ""route"": ""pvp.gamepvp.pvpTimeCountdownBc"", ""body"": { ""action"": 3 } },
          { ""route"": ""pvp.gamepvp.pvpTimeCountdownBc"", ""body"": { ""action"": 4 } } ] }";

    // Bob's private room 345 in speed mode (pattern 1), as the game server finds it; the fight server's answer to the join
    const string Found = @"""gamelogic.room.searchRoom"": { ""reply"": { ""rooms"": [ { ""room_id"": 345, ""room_name"": ""r"", ""pattern"": 1, ""host"": ""127.0.0.1"", ""port"": PORT } ] } }";
    const string Joined = @"""pvp.room.updateSend"": { ""reply"": { ""result"": 0, ""room_id"": 345, ""num"": 2, ""type"": 1, ""host_user_id"": 9,
        ""players"": { ""0"": { ""user_id"": 9, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""ready"": 1, ""attachment"": ""1;-1,-1,-1;0;0;"" } } } }";

    // logged in as player 7, whom the enter reply names "Dou", (after a run,) from the lobby into a matched room with Bob (or,
    // speed, into Bob's room found by its id; invited: by Bob's invitation on the run's result page, or paused: over the run's
    // HUD pause), ready: the countdown runs and the race starts
    void RaceStarted(string replies, string room = Room, string map = "1001_11,1002_12,", string vip = "", bool speed = false, bool run = false, string quick = "Item", bool invited = false, bool paused = false)
    {
        m_server = new GameServerProcess("{ " + (speed ? Joined : room) + ", " + Countdown + (replies.Length > 0 ? ", " + replies : "") + " }");
        m_main = new GameServerProcess((@"{ ""gamelogic.room.enterPvp"": { ""reply"": { ""host"": ""127.0.0.1"", ""port"": PORT } }, " + Found + @",
          ""connector.main.enter"": { ""reply"": { ""result"": 0, ""nick_name"": ""Dou"" } },
          ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1 } }" +
          (run ? @", ""gamelogic.task.list"": { ""reply"": [] }, ""gamelogic.shop.list"": { ""reply"": [] }, ""gamelogic.pet.list"": { ""reply"": [] }, ""gamelogic.ride.list"": { ""reply"": [] },
          ""gamelogic.task.updateTask"": { ""reply"": { ""finish_task"": [], ""process_task"": [], ""score"": 150, ""coin"": 3, ""level"": 5, ""oldLevel"": 5 } } }" : " }")).Replace("PORT", m_server.Port.ToString()));
        MyNet.GameMsgHandler.Instance.OnServerLoginRemote("tk", "127.0.0.1", m_main.Port, 7);
        Assert.True(Until(() => MainPlayerController.Instance.m_strUserName == "Dou"));    // the enter reply names him
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        if (run)    // the player's data loaded (the result page made), a run from the lobby, left by the pause page (or died)
        {
            Assert.True(Until(() => JieSuanUIController.Instance != null));
            Click("UI Root/DaTing(Clone)/StartGame");    // through the loading page
            Assert.True(Until(() => ScenePath.Instance.TotalPlayerRunDistance > 10));
            if (paused) Click("Canvas/mainset/pause");
            else if (invited) { Program.Run("swipe left"); Engine.Frames(200); Click("Canvas/FuHuoDaoJiShi/no"); }
            else
            {
                Invite("No");    // during the run: after the 3-2-1 the run goes on
                Assert.True(Until(() => !Helper.Instance._isPause));
                Click("Canvas/mainset/pause"); Invite("No");    // so when the player had paused it
                float d = ScenePath.Instance.TotalPlayerRunDistance;
                Assert.True(Until(() => ScenePath.Instance.TotalPlayerRunDistance > d));
                Assert.False(ButtonM.Instance.Pause.activeSelf); Assert.Equal(1, SoundManager.instance.bgmSound.volume);    // nothing over the run, the music back
                Click("Canvas/mainset/pause"); Click("UI Root/Pause(Clone)/BackToMainPage"); Assert.False(ButtonM.Instance.mainset.activeSelf); // the run's HUD went with it
            }
            Assert.True(Until(() => GameObject.Find(paused ? "UI Root/Pause(Clone)" : invited ? "UI Root/JieSuan(Clone)" : "UI Root/DaTing(Clone)") != null));
            // an invitation: back in the lobby, declined, it opens nothing else (not the run's pause page); on the result page,
            // declined, it leaves the result page, then accepted
            if (invited && !paused) { Invite("No"); Assert.True(Until(() => !Helper.Instance._isPause)); Assert.NotNull(GameObject.Find("UI Root/JieSuan(Clone)")); }    // the 3-2-1 over
            Invite(invited ? "Yes" : "No");
        }
        // the lobby's Pvp page: a quick match in item mode, or the search by id
        if (!invited)
        {
            Click("UI Root/DaTing(Clone)/Pvp");
            if (speed)
            {
                Click("UI Root/ChooseModel(Clone)/SearchPrivate");
                Program.Run("type UI Root/SearchPrivate(Clone)/Search/Input 0345");
                Click("UI Root/SearchPrivate(Clone)/Search/Find");
            }
            else Click("UI Root/ChooseModel(Clone)/" + quick);
        }
        Assert.True(Until(() => FightGameController.Instance.m_PlayerList.Count >= 2));
        Click(W + "WaitingUI/BeReady");
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpReadyBc {\"action\":0}")));
        // all ready: the countdown, then the map: two road pieces, the first with two item boxes and a coin (items 11),
        // the second with a box and the finish (items 12)
        m_server.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":1}");
        m_server.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":2,\"FileId\":9,\"mapData\":\"" + map + "\"" + vip + "}");
        Assert.True(Until(() => GameObject.Find(speed || quick == "Speed" ? S : F) != null));
        Assert.Equal(1, SoundManager.instance.bgmSound.volume);    // an invitation's pause left no silence
        Assert.False(ButtonM.Instance.Pause.activeSelf);             // nor the run's pause panel
    }

    // Bob's invitation into his room 345, answered; a declined one leaves no pause page (in a run the 3-2-1 goes on with it)
    void Invite(string answer)
    {
        m_main.Type("push OnInvite {\"nick_name\":\"Bob\",\"room_id\":345}");
        Assert.True(Until(() => GameObject.Find("UI Root/InviteTip1(Clone)") != null));
        Click("UI Root/InviteTip1(Clone)/" + answer);
        Assert.True(answer == "Yes" || GameObject.Find("UI Root/Pause(Clone)") == null);
    }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 30); }

    const string W = "UI Root/WaitingRoom(Clone)/";
    const string F = "UI Root/FightItemMain(Clone)/";
    const string S = "UI Root/FightMain(Clone)/";

    [Fact]
    public void AFoundSpeedRoomRacesOnCoinsThatFillTheSpeedBoost()
    {
        // six road pieces with ten coins a lane (items 15), then the finish (items 16)
        RaceStarted(End, map: "1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1002_16,", speed: true);
        Assert.Equal(GAMETYPE.SPEED_MODE, MainPlayerController.Instance.m_GameType);
        Assert.Null(GameObject.Find(F));
        Click(S + "SpeedingBtn");    // no boost yet: the button is off
        Assert.Equal(1f, MainPlayerController.Instance.speedRatio);
        UISlider bar = GameObject.Find(S + "SpeedingBtn").GetComponent<UISlider>();
        Assert.True(Until(() => bar.value > 0));
        Assert.Equal(0.02f, bar.value, 3);    // a coin: 100 of the 5000 a boost takes
        Assert.Equal(ScoreMgr.Instance.GetSingleCoin().ToString(), Label(S + "Coin"));
        // fifty coins: a boost in hand; a click runs half as fast again for 5 s, and the rivals are told
        Assert.True(Until(() => GameObject.Find(S + "SpeedingBtn/Get") != null));
        Assert.Equal("1", Label(S + "SpeedingBtn/Get/Num"));
        Click(S + "SpeedingBtn");
        Assert.Equal(1.5f, MainPlayerController.Instance.speedRatio);
        Assert.Null(GameObject.Find(S + "SpeedingBtn/Get"));
        Assert.True(Until(() => MainPlayerController.Instance.speedRatio == 1f));
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpGameEndBc {\"user_id\":7,")));
        Assert.True(Until(() => GameObject.Find(W + "JiesuanUI/Panel/Rank1") != null));
    }

    [Fact]
    public void ASpeedRaceFromAnInvitationOnARunsResultPageRunsWithoutTheRunsHudAndEndsWithItsPodium()
    {
        RaceStarted(End, map: "1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1002_16,", speed: true, run: true, invited: true);
        Assert.False(ButtonM.Instance.mainset.activeSelf);    // left on, its combo took the race's coins and its cloud road the race's road
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpGameEndBc {\"user_id\":7,")));
        Assert.True(Until(() => GameObject.Find(W + "JiesuanUI/Panel/Rank1") != null));
    }

    [Fact]
    public void AnInvitationAcceptedOverARunsHudPauseRacesWithNothingOfTheRunOverIt()
    {
        RaceStarted(End, map: "1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1002_16,", speed: true, run: true, invited: true, paused: true);
        Assert.False(ButtonM.Instance.mainset.activeSelf);
    }

    [Fact]
    public void TheCountdownStartsTheRaceOnTheRoomsMapAndTheActionsGoBothWays()
    {
        RaceStarted("");
        Assert.True(GameServerProcess.Wait(() => m_server.Printed("<- pvp.gamepvp.pvpLoadEnd"), 10));
        Assert.NotNull(GameObject.Find("1001(Clone)"));    // the map of the countdown's mapData
        Assert.NotNull(GameObject.Find("1002(Clone)"));
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpActionBc {\"user_id\":7,\"horizontal\":0")));
        Program.Run("swipe left");
        Assert.True(Until(() => m_server.Printed("\"horizontal\":-1")));
        // Bob ahead on the rank rows, then his broadcast: he stops and moves from the middle lane to the right
        Assert.True(Until(() => GameObject.Find(F + "Rank/R1") != null && Label(F + "Rank/R1/Name") == "自己"));
        Assert.Equal("Bob", Label(F + "Rank/R0/Name"));
        OtherPlayerAnimatorController bob = FightGameController.Instance.m_Animators[0];
        Assert.Equal(25f, bob.ParentPlayerController.WalkSpeed);
        m_server.Type("push pvp.gamepvp.pvpActionBc {\"user_id\":9,\"horizontal\":1,\"vertical\":0,\"action\":0,\"speed\":0,\"distance\":60,\"road_pos\":1}");
        Assert.True(Until(() => bob.ParentPlayerController.WalkSpeed == 0f));
        Assert.True(Until(() => Mathf.Abs(bob.transform.localPosition.x - 3f) < 0.01f));    // from the middle lane to the right
    }

    // the item fight as the server broadcasts it: the request echoed to the room
    const string Echo = @"""pvp.gamepvp.pvpItemFightBc"": { ""reply"": { ""item_id"": ""$item_id"", ""item_time"": ""$item_time"",
        ""release_user_id"": ""$release_user_id"", ""attachment"": ""$attachment"", ""attack_players"": ""$attack_players"" } }";

    [Fact]
    public void ItemBoxesGiveItemsThatSpeedUpThePlayerAndStopTheRivalAhead()
    {
        RaceStarted(@"""pvp.gamepvp.pvpGetItemBc"": { ""replies"": [ { ""item_id"": 809 }, { ""item_id"": 806 } ] }, " + Echo);
        // the first box: a speed-up (range 0: on himself)
        Assert.True(Until(() => GameObject.Find(F + "ItemBtn") != null));
        Assert.Equal("butt_daoju_809", GameObject.Find(F + "ItemBtn").GetComponent<UISprite>().spriteName);
        Click(F + "ItemBtn");
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpItemFightBc {\"item_id\":809,\"item_time\":3,\"release_user_id\":7,\"attachment\":-1,\"attack_players\":[7]}")));
        Assert.True(Until(() => GameObject.Find(F + "Props0") != null));
        Assert.Equal("butt_daoju_809", GameObject.Find(F + "Props0/Head").GetComponent<UISprite>().spriteName);
        Assert.NotNull(MainPlayerController.Instance.PlayerObject.transform.Find("Effect_jiasu(Clone)"));
        // the second box: a snowball, thrown at the nearest rival ahead (Bob), who stands still under it
        Assert.True(Until(() => GameObject.Find(F + "ItemBtn") != null && GameObject.Find(F + "ItemBtn").GetComponent<UISprite>().spriteName == "butt_daoju_806"));
        Click(F + "ItemBtn");
        Assert.True(Until(() => m_server.Printed("\"release_user_id\":7,\"attachment\":-1,\"attack_players\":[9]}")));
        OtherPlayerAnimatorController bob = FightGameController.Instance.m_Animators[0];
        Assert.True(Until(() => bob.ParentPlayerController.InStill && bob.transform.Find("Effect_xueqiu(Clone)") != null));
        Assert.Equal("1", Label(F + "Coin"));    // the coin on his lane between the boxes
    }

    // Bob and Cid wait in the room: Dou, the third, starts behind, among the first piece's coins (items 15)
    const string Three = @"""pvp.room.systemCreate"": { ""reply"": { ""room_id"": 12, ""num"": 3, ""type"": 0, ""host_user_id"": 9, ""players"": {
        ""0"": { ""user_id"": 9, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""ready"": 1, ""attachment"": ""1;-1,-1,-1;0;0;"" },
        ""1"": { ""user_id"": 10, ""nick_name"": ""Cid"", ""avatar_id"": 1, ""ready"": 1, ""attachment"": ""1;-1,-1,-1;0;0;"" } } } }";

    [Fact]
    public void CoinsPickedBeforeTheRaceScreenComesUpCountOnIt()
    {
        string thrown = null;
        Action<LogType, string> caught = (type, text) => { if (text.Contains("Exception")) thrown = text; };
        Engine.Log += caught;
        RaceStarted("", Three, "1001_15,1001_15,");
        Engine.Log -= caught;
        Assert.Equal(2, DatingReady.instance.m_iSerial);    // behind
        Assert.Null(thrown);
        Assert.True(ScoreMgr.Instance.GetSingleCoin() > 0);
        Assert.True(Until(() => Label(F + "Coin") == ScoreMgr.Instance.GetSingleCoin().ToString()));
    }

    // the end of the race as the server broadcasts it: Bob first, Dou second
    const string End = @"""pvp.gamepvp.pvpGameEndBc"": { ""reply"": { ""players"": [
        { ""user_id"": 9, ""rank"": 1, ""coin"": 120, ""coin_add"": 0.2, ""exp"": 30, ""exp_add"": 10, ""credit"": 8, ""credit_add"": 5 },
        { ""user_id"": 7, ""rank"": 2, ""coin"": 60, ""coin_add"": 0, ""exp"": 15, ""exp_add"": 0, ""credit"": 3, ""credit_add"": 0 } ] } }";

    [Fact]
    public void TheFinishLineEndsTheRaceThePodiumShowsTheRanksAndBackLeadsToTheRoomForTheNextRace()
    {
        RaceStarted(End);
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpGameEndBc {\"user_id\":7,\"rank\":2}")));
        Assert.True(Until(() => GameObject.Find(W + "JiesuanUI/Panel/Rank1") != null));
        Assert.Null(GameObject.Find(W + "WaitingUI"));
        Assert.Null(GameObject.Find(F));
        Assert.Equal("Bob", Label(W + "JiesuanUI/Panel/Rank0/Name"));
        Assert.Equal("+20%", Label(W + "JiesuanUI/Panel/Rank0/AddCoin"));
        Assert.Equal("Dou", Label(W + "JiesuanUI/Panel/Rank1/Name"));
        Assert.Null(GameObject.Find(W + "JiesuanUI/Panel/Rank2"));
        Assert.True(Until(() => Label(W + "JiesuanUI/Panel/Rank0/Coin") == "120"));    // counted up
        Assert.Equal(2, FightGameController.Instance.m_iRank);
        Click(W + "JiesuanUI/Panel/Back");
        Assert.NotNull(GameObject.Find(W + "WaitingUI/BeReady"));
        Assert.Null(GameObject.Find(W + "JiesuanUI"));
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpReadyBc {\"action\":1}")));
        // ready again: the next race on a fresh map, Bob on the road again
        Click(W + "WaitingUI/BeReady");
        m_server.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":1}");
        m_server.Type("push pvp.gamepvp.pvpTimeCountdownBc {\"action\":2,\"FileId\":9,\"mapData\":\"1001_11,1002_12,\"}");
        Assert.True(Until(() => GameObject.Find(F) != null));
        Assert.True(Until(() => MainPlayerController.Instance.transform.parent.localPosition.z > 30));
        Assert.Equal(25f, FightGameController.Instance.m_Animators[0].ParentPlayerController.WalkSpeed);
    }

    [Fact]
    public void AnEmptyBoxGivesNothingAndAShieldTurnsAwayARivalsSnowball()
    {
        RaceStarted(@"""pvp.gamepvp.pvpGetItemBc"": { ""replies"": [ { ""item_id"": 0 }, { ""item_id"": 807 } ] }, " + Echo);
        Assert.True(Until(() => m_server.Printed("-> reply pvp.gamepvp.pvpGetItemBc {\"item_id\":0}")));
        Engine.Frames(10);
        Assert.Null(GameObject.Find(F + "ItemBtn"));    // item 0: no item in hand
        Assert.True(Until(() => GameObject.Find(F + "ItemBtn") != null));
        Click(F + "ItemBtn");    // the shield (807), on himself
        Assert.True(Until(() => MainPlayerController.Instance.IsShieldProtecting()));
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":806,\"item_time\":2,\"release_user_id\":9,\"attachment\":-1,\"attack_players\":[7]}");
        Assert.True(Until(() => GameObject.Find(F + "ItemAlarm") != null));    // the warning of the coming snowball
        Assert.Equal("butt_daoju_806", GameObject.Find(F + "ItemAlarm").GetComponent<UISprite>().spriteName);
        Engine.Frames(60);    // it lands after 1.5 s: turned away
        Assert.Null(MainPlayerController.Instance.PlayerObject.transform.Find("Effect_xueqiu(Clone)"));
    }

    [Fact]
    public void AGameEndWithoutTheRanksLeavesTheRaceRunning()
    {
        RaceStarted("");
        m_server.Type("push pvp.gamepvp.pvpGameEndBc {\"result\":0}");
        Engine.Frames(30);
        Assert.NotNull(GameObject.Find(F));
        Assert.Null(GameObject.Find(W + "JiesuanUI"));
        Assert.True(ScenePath.Instance.IsPlaying);
    }

    [Fact]
    public void ACountdownBombOverThePlayerExplodesUnlessATapPassesItOn()
    {
        RaceStarted(Echo);
        // Bob's bomb on Dou, 5 s: it counts down over him and stops him when it goes off
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":803,\"item_time\":0,\"release_user_id\":9,\"attachment\":5,\"attack_players\":[7]}");
        Assert.True(Until(() => GameObject.Find(F + "BoomCount/CountPic") != null));
        Assert.True(Until(() => GameObject.Find(F + "BoomCount/CountPic") == null));
        Assert.True(Until(() => m_server.Printed("\"action\":0,\"speed\":0,")));
        Assert.NotNull(MainPlayerController.Instance.PlayerObject.transform.Find("Effect_baozha(Clone)"));
        // the next one is tapped away: to the nearest rival, with the time that is left
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":803,\"item_time\":0,\"release_user_id\":9,\"attachment\":5,\"attack_players\":[7]}");
        Assert.True(Until(() => GameObject.Find(F + "BoomCount/CountPic") != null));
        Click(F + "BoomCount/CountPic");
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpItemFightBc {\"item_id\":803,")));
        Assert.True(GameServerProcess.Wait(() => m_server.Printed("\"attack_players\":[9]}"), 10));
    }

    // alone in the room for 5 s: the server seats a robot
    const string RobotRoom = @"""pvp.room.systemCreate"": { ""reply"": { ""room_id"": 12, ""type"": 0, ""num"": 1, ""host_user_id"": 7, ""players"": {} } },
        ""pvp.room.addRobot"": { ""reply"": {}, ""pushes"": [ { ""route"": ""pvp.room.updateBroadcast"",
          ""body"": { ""result"": 0, ""user_id"": 900, ""nick_name"": ""Robo"", ""avatar_id"": 1, ""attachment"": ""1;-1,-1,-1;0;0;"", ""bot"": 1 } } ] }";

    [Fact]
    public void WithARobotTheBoxesAskTheRobotRouteAndTheRobotThrowsItemsToo()
    {
        // a longer map with no finish: boxes only
        RaceStarted(@"""pvp.gamepvp.pvpBotGetItemBc"": { ""reply"": { ""item_id"": 805 } }", RobotRoom, "1001_11,1002_11,1001_11,");
        Assert.True(Until(() => m_server.Printed("<- pvp.gamepvp.pvpBotGetItemBc {\"roomNum\":2,\"rank\":")));
        Assert.False(m_server.Printed("<- pvp.gamepvp.pvpGetItemBc"));
        Assert.True(Until(() => GameObject.Find(F + "ItemBtn") != null));
        Assert.Equal("butt_daoju_805", GameObject.Find(F + "ItemBtn").GetComponent<UISprite>().spriteName);
        // 8 s into the race and then every 5 s the robot's own item goes out under its id
        Assert.True(Until(() => m_server.Printed("\"release_user_id\":900,")));
    }

    [Fact]
    public void ARivalsMinesLieAcrossTheRoadAndRunningIntoOneStopsThePlayer()
    {
        RaceStarted("");
        // Bob's item 808 on himself: 1.5 s later three mines across the road where he is, ahead of Dou
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":808,\"item_time\":5,\"release_user_id\":9,\"attachment\":-1,\"attack_players\":[9]}");
        Assert.True(Until(() => Array.FindAll(UnityEngine.Object.FindObjectsOfType<Item>(), i => i.name == "Effect_daoju_dilei(Clone)").Length == 3));
        Assert.True(Until(() => m_server.Printed("\"action\":100,\"speed\":0,")));    // Dou runs into one: his rivals see it
        Assert.Equal(0f, MainPlayerController.Instance.Speed);    // stopped for 1.5 s
    }

    [Fact]
    public void ARivalsUfoSlowsThePlayerAndHisDarkCloudCoversTheView()
    {
        RaceStarted("");
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":802,\"item_time\":3,\"release_user_id\":9,\"attachment\":-1,\"attack_players\":[7]}");
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":804,\"item_time\":4,\"release_user_id\":9,\"attachment\":-1,\"attack_players\":[7]}");
        // both land 1.5 s later: half speed under the UFO, the cloud over the camera
        Assert.True(Until(() => MainPlayerController.Instance.speedRatio == 0.5f));
        Assert.True(Until(() => MainPlayerController.Instance.transform.Find("cam_view/Effect_wuyun(Clone)") != null));
        Assert.NotNull(MainPlayerController.Instance.PlayerObject.transform.Find("Effect_UFO(Clone)"));
        Assert.True(Until(() => MainPlayerController.Instance.speedRatio == 1f));    // the UFO's 3 s are over
    }

    [Fact]
    public void ARivalsSlowStripStandsThePlayerStillForItsTime()
    {
        RaceStarted("");
        m_server.Type("push pvp.gamepvp.pvpItemFightBc {\"item_id\":805,\"item_time\":3,\"release_user_id\":9,\"attachment\":-1,\"attack_players\":[7]}");
        // it lands 1.5 s later and flashes 0.6 s after: the player stands for its 3 s, then runs at 25 again
        Assert.True(Until(() => BuffProcessor.Instance.InStill));
        Assert.Equal(0f, MainPlayerController.Instance.Speed);
        Assert.NotNull(MainPlayerController.Instance.PlayerObject.transform.Find("Effect_jiansu(Clone)"));
        Assert.True(Until(() => !BuffProcessor.Instance.InStill));
        Assert.Equal(1f, MainPlayerController.Instance.speedRatio);
    }

    [Fact]
    public void AVipRaceHandsItsItemAtTheStart()
    {
        RaceStarted("", vip: ",\"itemId\":807");    // the countdown's map names the VIP item; the boxes give nothing here
        Assert.True(Until(() => GameObject.Find(F + "ItemBtn") != null));
        Assert.Equal("butt_daoju_807", GameObject.Find(F + "ItemBtn").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ASpeedRaceWithARobotAfterARunEndsWithItsPodiumAndNoException()
    {
        string thrown = null;
        Action<LogType, string> caught = (type, text) => { if (text.Contains("Exception")) thrown = text; };
        Engine.Log += caught;
        // the run's HUD went with the run (RaceStarted; left on, a full combo bar's cloud road took the race's road);
        // the login's first speed race has the item screen its start reads; the robot's item, 13 s in, reads the item table
        RaceStarted(Echo + ", " + End.Replace("\"user_id\": 9,", "\"user_id\": 900,"), RobotRoom,
            "1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1001_15,1002_16,", run: true, quick: "Speed");
        Assert.True(Until(() => m_server.Printed("\"release_user_id\":900,")));
        Assert.True(Until(() => GameObject.Find(W + "JiesuanUI/Panel/Rank1") != null));
        Engine.Log -= caught;
        Assert.True(thrown == null, thrown);
    }
}
