// Daily tasks and daily sign-in as a new player does them: log in from the single lobby, the lobby's Task and Sign
// buttons; the login and game servers are server stand-ins on free loopback ports.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TasksSignTests : IDisposable
{
    const string Login = @"{ ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7 } } }";

    // what the game server answers while the player's data loads; then the job's own routes
    const string Data = @"
      ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.task.list"": { ""reply"": [
        { ""task_id"": 1, ""state"": 0, ""value"": 1200, ""coin"": 100 },
        { ""task_id"": 2, ""state"": 1, ""value"": 500, ""coin"": 100 },
        { ""task_id"": 3, ""state"": 1, ""value"": 10, ""coin"": 100 } ] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] },";

    readonly string m_data = Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_login, m_game;

    public TasksSignTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        CreateTask.Instance.mEveryDayTask.Clear();    // a new player's day: no task list yet
        ZhuceRootNode.IsGoPVE = false;                // a task's "go" of an earlier test: its run's loading
        Program.Start();
    }

    public void Dispose()
    {
        Engine.Frames(60);    // the tips hide themselves
        MyNet.SocketClient.Instance.Disconnect();
        if (m_login != null) m_login.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // logs in from the single lobby (settings, account list, change account) and waits for the online lobby
    void LogIn(string jobReplies)
    {
        m_game = new GameServerProcess("{" + Data + jobReplies + "}");
        m_login = new GameServerProcess(Login.Replace("PORT", m_game.Port.ToString()));
        Lobby.LogIn(m_login.Port, "newbie01");
        Assert.True(Until(() => GameObject.Find(D + "Task") != null));
    }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 20); }

    const string D = "UI Root/DaTing(Clone)/", T = "UI Root/Task(Clone)/", S = "UI Root/Sign(Clone)/";

    [Fact]
    public void TaskListFillsThePageAndAFinishedTaskGivesItsPrize()
    {
        LogIn(@"""gamelogic.task.getPrize"": { ""reply"": { ""result"": 0, ""add_coin"": 100 } }");
        Assert.Equal("3", Label(D + "Task/Badge/Count"));
        Click(D + "Task");
        Engine.Frames(3);
        Assert.Equal("1200/3000", Label(T + "Task1/Progress"));
        Click(T + "Task2/btn_go2");
        Assert.True(Until(() => GameObject.Find(T + "ShowAward") != null));
        Assert.Equal("100", Label(T + "ShowAward/Panel/Sprite_coin/Label"));
        Assert.NotNull(GameObject.Find(T + "Task2/Got"));
        Click(T + "Back");
        Assert.Equal("2", Label(D + "Task/Badge/Count"));
    }

    // a run task's go: the loading page, then the run (gamelogic.gamepve.start) with its HUD; the player stays online
    [Fact]
    public void ARunTasksGoStartsARunAndThePlayerStaysOnline()
    {
        LogIn("");
        Click(D + "Task");
        Engine.Frames(3);
        Click(T + "Task1/Go/btn_go1");
        Assert.NotNull(GameObject.Find("UI Root/zhuCe(Clone)"));
        Assert.True(Until(() => ScenePath.Instance.TotalPlayerRunDistance > 5));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.gamepve.start {""type"":0}")));
        Assert.Null(GameObject.Find("UI Root/zhuCe(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas/mainset"));
        Assert.True(MuzhixiongExclamation.instance);    // the bear that runs ahead (ShowYuanZhuMing)
        Assert.False(GameMessageMgr.Instance.mIsSingleModel);
        Assert.Null(GameObject.Find("UI Root/SingleDaTing(Clone)"));
    }

    [Fact]
    public void AnUpdateTaskPushFinishesATaskAndTheEggTakesTheThreeTaskPrize()
    {
        LogIn(@"""gamelogic.task.getPrize"": { ""reply"": { ""result"": 0, ""coin"": 300 } }");
        m_game.Type(@"push updateTask {""finish_task"":[1],""process_task"":[]}");
        Assert.True(Until(() => CreateTask.Instance.mEveryDayTask[0].state == 1));
        Click(D + "Task");
        Engine.Frames(3);
        Assert.Equal("3000/3000", Label(T + "Task1/Progress"));
        Click(T + "img_backgr/egg");
        Assert.True(Until(() => GameMessageMgr.Instance._taskAwardGet));
        Assert.False(GameObject.Find(T + "img_backgr/egg").GetComponent<BoxCollider>().enabled);
        Assert.Equal(300, GameMessageMgr.Instance._taskAwardCoint);
    }

    [Fact]
    public void SigningTodayMarksTheDayAndShowsItsRewardAndASecondSignIsRefused()
    {
        LogIn(@"""gamelogic.signin.submit"": { ""replies"": [
          { ""result"": 0, ""item_id"": 100, ""count"": 300, ""day"": 1, ""continuous"": 5, ""cumulative"": 5 }, { ""result"": 1 } ] }");
        Click(D + "Sign");
        Engine.Frames(3);
        Click(S + "Queding");
        Assert.True(Until(() => GameObject.Find("UI Root/RewardPanel(Clone)") != null));
        Engine.Frames(3);
        Assert.Null(GameObject.Find(S + "Days/diertianbianLabel"));    // day 2 signed
        Assert.Equal("fra_wupindiban_02", GameObject.Find(S + "Days/diertianSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("x 300", Label("UI Root/RewardPanel(Clone)/Rewards/reward(Clone)/Label"));
        Click(S + "Queding");
        Assert.True(Until(() => GameObject.Find("UI Root/Tips(Clone)") != null));
        Assert.Equal("今天已经签到过了!", Label("UI Root/Tips(Clone)/GameObject/Tips"));
    }
}
