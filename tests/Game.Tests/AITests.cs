// The AI challenge as a player does it: the lobby's challenge list, starting a challenge (the rival's runner beside
// the player), the result page's report; through the scenes the host builds, with login and game server stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AITests : IDisposable
{
    GameServerProcess m_login, m_game;
    readonly List<string> m_logs = new List<string>();
    void Logged(LogType type, string text) { lock (m_logs) m_logs.Add(text); }

    const string Rivals = @"""gamelogic.challenge.list"": { ""reply"": [
        { ""user_id"": 21, ""nick_name"": ""Bob"", ""max_score"": 1500, ""max_distance"": 300, ""avatar_id"": 2 },
        { ""user_id"": 22, ""nick_name"": ""Ann"", ""max_score"": 80, ""max_distance"": 40, ""avatar_id"": 1 } ] },";
    // the rival's role 2 on ride 20001 with pet 30001, and the run's result routes
    const string Enter = @"""gamelogic.challenge.enter"": { ""reply"": { ""role"": { ""role_id"": 2, ""ride_id"": 20001, ""pet_id"": 30001,
        ""head_id"": -1, ""body_id"": -1, ""leg_id"": -1, ""max_score"": 1500 } } },
      ""gamelogic.gamepve.start"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.task.updateTask"": { ""reply"": { ""finish_task"": [], ""process_task"": [], ""score"": 900, ""coin"": 12, ""level"": 5, ""oldLevel"": 5 } },";
    const string L = "UI Root/AIChallenge(Clone)/Scroll/List/";

    // a new user logs in from the single lobby's settings (as AccountTests) and reaches the online lobby
    void LogIn(string replies)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "ai-tests-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        Engine.EchoLog = false;
        Engine.Log += Logged;
        MyNet.SocketClient.Instance.Disconnect();
        FreshSingletons();
        Program.Start();
        m_game = new GameServerProcess(@"{ ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.task.list"": { ""reply"": [] }, ""gamelogic.shop.list"": { ""reply"": [] },
          ""gamelogic.pet.list"": { ""reply"": [] }, ""gamelogic.ride.list"": { ""reply"": [], ""pushes"": [ { ""route"": ""OnNewLevel"", ""body"": { ""level"": 5 } } ] },
          ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } }, " + replies + @"
          ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1 } } }");
        m_login = new GameServerProcess(@"{ ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": " + m_game.Port + @", ""user_id"": 7, ""username"": ""$username"" } } }");
        CheckEnv.Instance.ipAddr = "127.0.0.1:" + m_login.Port;
        Program.Run("click UI Root/SingleDaTing(Clone)/SettingButton");
        Engine.Frames(40);
        Program.Run("click UI Root/Setting(Clone)/Account/Down");
        Program.Run("click UI Root/Setting(Clone)/Account/List/ChangeAccount");
        Program.Run("type UI Root/LogIn(Clone)/Login/Account player01");
        Program.Run("type UI Root/LogIn(Clone)/Login/Password secret01");
        Program.Run("click UI Root/LogIn(Clone)/Login/LoginButton");
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null && Role.curRoleID == 1));
    }

    // state that outlives a world: the handlers of earlier worlds' AI runners and challenge lists, the last result page
    static void FreshSingletons()
    {
        var handlers = (System.Collections.IDictionary)typeof(MyNet.GameMsgHandler).GetField("m_Handlers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MyNet.GameMsgHandler.Instance);
        foreach (string route in new[] { "gamelogic.challenge.enter", "gamelogic.challenge.list", "gamelogic.challenge.challenge" }) handlers.Remove(route);
        JieSuanUIController.Instance = null;
    }

    public void Dispose()
    {
        Engine.Log -= Logged;
        MyNet.SocketClient.Instance.Disconnect();
        if (m_game != null) m_game.Dispose();
        if (m_login != null) m_login.Dispose();
        FreshSingletons();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }

    // the lobby's challenge button: the list of rivals
    void OpenList()
    {
        Program.Run("click UI Root/DaTing(Clone)/AIChallenge");
        Assert.True(Until(() => Shown(L + "1")));
    }

    // a row's challenge button: the rival's runner comes, the run starts with no page over it
    void Challenge(string row)
    {
        Program.Run("click " + L + row + "/Button");
        Assert.True(Until(() => !Shown("UI Root/AIChallenge(Clone)")));    // the list is not over the run (a second run: the type stays from the first)
        Assert.True(Until(() => MainPlayerController.Instance.m_GameType == GAMETYPE.AICHALLENGE));
    }

    [Fact]
    public void TheLobbysChallengeButtonListsTheRivals()
    {
        LogIn(Rivals);
        OpenList();
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("<- gamelogic.challenge.list"), 10));
        Assert.Equal("Bob", Label(L + "0/Name"));
        Assert.Equal("1500", Label(L + "0/Score"));
        Assert.Equal("Ann", Label(L + "1/Name"));
        Assert.Equal("80", Label(L + "1/Score"));
        Assert.False(Shown(L + "2"));    // five rows, two rivals
        Assert.Equal(Cur_Model.pvp, JieSuanUIController.Instance.cur_model);
    }

    [Fact]
    public void ChallengingARivalRunsTheRivalsRunnerBesideThePlayer()
    {
        LogIn(Rivals + Enter);
        OpenList();
        Challenge("1");
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("<- gamelogic.challenge.enter {\"user_id\":22}"), 10));
        Assert.Equal(80, ChallengeController.Instance.score);    // the rival to beat
        Assert.Equal(22, ChallengeController.Instance.user_id);
        GameObject ai = GameObject.Find("AIPlayer/AIRoadPos/AIPlayer");
        Assert.NotNull(ai.transform.Find("Pet"));
        Assert.True(ai.transform.Find("F_Skateboard01").gameObject.activeSelf);    // the ride
        // side by side at the start they fight: the dust cloud and both faces by the roles' relation (Json/RoleRelation: love)
        Engine.Frames(60);
        Transform player = MainPlayerController.Instance.transform, rival = GameObject.Find("AIPlayer").transform;
        Assert.True(ScenePath.Instance.TotalPlayerRunDistance > 30);
        Assert.Equal(player.position, rival.position);
        Assert.True(ai.transform.Find("Effect_hero_dadouyanwu(Clone)").gameObject.activeSelf);
        Assert.Equal("1_Love", GameObject.Find("UI Root/AI(Clone)/LeftAnimationSprite").GetComponent<UIAnimationSprite>().mSpriteName);
        Assert.Equal("2_Love", GameObject.Find("UI Root/AI(Clone)/RightAnimationSprite").GetComponent<UIAnimationSprite>().mSpriteName);
        // after the fight (5 to 10 s) the rival speeds off ahead
        Engine.Frames(300);
        Assert.False(Shown("UI Root/AI(Clone)"));
        Assert.False(ai.transform.Find("Effect_hero_dadouyanwu(Clone)").gameObject.activeSelf);
        Assert.NotEqual(player.position, rival.position);
    }

    [Fact]
    public void AnObstacleToGoRoundOnTheRivalsLaneTurnsTheRivalAside()
    {
        LogIn(Rivals + Enter);
        OpenList();
        Challenge("1");
        Engine.Frames(30);
        Transform rival = GameObject.Find("AIPlayer/AIRoadPos/AIPlayer").transform;
        Assert.Equal(0f, rival.parent.localPosition.x);    // the middle lane
        // an obstacle that only a change of lane passes, 6 m ahead on the rival's lane (its layer as the road's prefabs have it)
        GameObject obstacle = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Item/Obstacle"));
        obstacle.GetComponent<Item>().changeRoad = true;
        obstacle.layer = LayerMask.NameToLayer("Item_Obstacle");
        obstacle.transform.position = rival.position + rival.forward * 6 + new Vector3(0, 1, 0);
        Engine.Frames(5);
        Assert.Equal(3f, Mathf.Abs(rival.parent.localPosition.x));    // one lane aside
    }

    // the run ends on the left lane's obstacle; no revive: the result
    static void Die()
    {
        Engine.Frames(150);
        Program.Run("swipe left");
        Engine.Frames(200);
        Program.Run("click Canvas/FuHuoDaoJiShi/no");
        Assert.True(Until(() => Shown("UI Root/JieSuan(Clone)")));
    }

    const string Page = "UI Root/JieSuan(Clone)/";

    [Fact]
    public void BeatingTheRivalsScoreReportsTheWinAndTheResultPageFlaunts()
    {
        LogIn(Rivals + Enter);
        OpenList();
        Challenge("1");    // Ann, 80
        Die();
        Assert.True(Until(() => m_game.Printed("<- gamelogic.challenge.challenge")));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("\"user_id\":22,\"success\":1}"), 10));
        Assert.True(Shown(Page + "Pvp/halo"));
        Assert.True(Shown(Page + "Pvp/pvpnormal/getRewards"));
        Assert.Equal("butt_xuanyao_01", GameObject.Find(Page + "btnHelpAndFlaunt").GetComponent<UISprite>().spriteName);
        // back in the lobby, its start (through the loading page) runs a normal run, whose result reports no challenge
        int wins = ChallengeController.Instance.m_win_count;
        Program.Run("click " + Page + "btn_Back");
        Program.Run("click UI Root/DaTing(Clone)/StartGame");
        Assert.True(Until(() => GameObject.Find("UI Root/zhuCe(Clone)") == null));
        Die();
        Assert.True(Shown(Page + "Pve"));
        Assert.Equal(wins, ChallengeController.Instance.m_win_count);
    }

    [Fact]
    public void FallingShortOfTheRivalsScoreReportsTheLossAndAsksForHelp()
    {
        LogIn(Rivals + Enter);
        OpenList();
        Challenge("0");    // Bob, 1500
        Die();
        Assert.True(Until(() => m_game.Printed("\"user_id\":21,\"success\":0}")));
        Assert.False(Shown(Page + "Pvp/halo"));
        Assert.Equal("img_shibai_01", GameObject.Find(Page + "Pvp/IsWin").GetComponent<UISprite>().spriteName);
        Assert.Equal("butt_qiuzhu_01", GameObject.Find(Page + "btnHelpAndFlaunt").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void EachChallengeIsReportedOnceAndTheReportsAnswerIsChecked()
    {
        // the first report is answered with the day's wins, the second refused
        LogIn(Rivals + Enter + @"""gamelogic.challenge.challenge"": { ""replies"": [ { ""result"": 0, ""today_challenge_num"": 3 }, { ""result"": 2 } ] },");
        OpenList();
        Challenge("1");    // Ann, 80: won
        Die();
        Assert.True(Until(() => ChallengeController.Instance.m_win_count == 3));
        Helper.OnStartRoleSelect();    // the result page's close: the lobby, and the list again
        OpenList();
        Challenge("0");    // Bob, 1500: lost, and refused
        Die();
        Assert.True(Until(() => { lock (m_logs) return m_logs.Contains("出错~"); }));
        Engine.Frames(30);
        lock (m_logs) Assert.Single(m_logs, l => l == "出错~");    // one report a run: a second would have taken the refusal
        Assert.Equal(3, ChallengeController.Instance.m_win_count);
    }

    [Fact]
    public void AScoreBoardRowsChallengeButtonChallengesThatPlayer()
    {
        LogIn(Enter + @"""gamelogic.rank.getScoreRank"": { ""reply"": { ""leftTime"": 30, ""array"": [
          { ""user_id"": 7, ""nick_name"": ""Dou"", ""avatar_id"": 1, ""max_score"": 500, ""level"": 5, ""rank"": 2 },
          { ""user_id"": 31, ""nick_name"": ""Cid"", ""avatar_id"": 2, ""max_score"": 12345, ""level"": 3, ""rank"": 1 },
          { ""user_id"": 7, ""nick_name"": ""Dou"", ""avatar_id"": 1, ""max_score"": 500, ""level"": 5, ""rank"": 2 } ] } },");
        Program.Run("click UI Root/DaTing(Clone)/paihang");
        Assert.True(Until(() => GameObject.Find("UI Root/Ranking(Clone)/Score/Grid").GetComponentsInChildren<ScoreItem>().Length == 2));
        ScoreItem cid = GameObject.Find("UI Root/Ranking(Clone)/Score/Grid").GetComponentsInChildren<ScoreItem>()[0];
        Assert.Equal(31, cid.user_id);
        UICamera.Notify(cid.SpriteTiaoZhan.gameObject, "OnClick", null);
        Assert.True(Until(() => MainPlayerController.Instance.m_GameType == GAMETYPE.AICHALLENGE));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("<- gamelogic.challenge.enter {\"user_id\":31}"), 10));
        Assert.NotNull(GameObject.Find("AIPlayer/AIRoadPos/AIPlayer"));
        Assert.Null(GameObject.Find("UI Root/Ranking(Clone)"));    // nor the board
    }

    [Fact]
    public void AListTheServerRefusesShowsNoRow()
    {
        LogIn(@"""gamelogic.challenge.list"": { ""reply"": { ""result"": 1 } },");
        Program.Run("click UI Root/DaTing(Clone)/AIChallenge");
        Assert.True(Until(() => m_game.Printed("-> reply gamelogic.challenge.list")));
        Engine.Frames(10);
        Assert.False(Shown(L + "0"));
    }
}
