// Daily tasks and daily sign-in as a player does them, with the server stand-in on a free loopback port.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TasksSignTests : IDisposable
{
    const string TaskReplies = @"{
      ""gamelogic.task.list"": { ""reply"": [
        { ""task_id"": 1, ""state"": 0, ""value"": 1200, ""coin"": 100 },
        { ""task_id"": 2, ""state"": 1, ""value"": 500, ""coin"": 100 },
        { ""task_id"": 3, ""state"": 1, ""value"": 10, ""coin"": 100 } ] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.task.getPrize"": { ""reply"": { ""result"": 0, ""add_coin"": 100 } } }";

    readonly string m_data = Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_server;

    public TasksSignTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        CreateTask.Instance.mEveryDayTask.Clear();    // a new player's day: no task list yet
        Engine.Log += (t, x) => Console.WriteLine("LOG " + t + " " + x);
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60);
    }

    public void Dispose()
    {
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    void Serve(string replies)
    {
        m_server = new GameServerProcess(replies);
        CheckEnv.Instance.ipAddr = "127.0.0.1:" + m_server.Port;
        MyNet.SocketClient.Instance.ConnectMasterSvr(CheckEnv.Instance.ipAddr);
    }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }

    const string T = "UI Root/Task(Clone)/";

    [Fact]
    public void TaskListFillsThePageAndAFinishedTaskGivesItsPrize()
    {
        Serve(TaskReplies);
        TaskNet.Instance.SendMsg();
        Assert.True(Until(() => CreateTask.Instance.mEveryDayTask.Count == 3));
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Task);
        Engine.Frames(3);
        Assert.Equal("1200/3000", Label(T + "Task1/Progress"));
        Click(T + "Task2/btn_go2");
        Assert.True(Until(() => GameObject.Find(T + "ShowAward") != null));
        Assert.Equal("100", Label(T + "ShowAward/Panel/Sprite_coin/Label"));
        Assert.Equal(2, CreateTask.Instance.mEveryDayTask[1].state);
    }

    const string SignReplies = @"{
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.signin.submit"": { ""replies"": [
        { ""result"": 0, ""item_id"": 100, ""count"": 300, ""day"": 1, ""continuous"": 5, ""cumulative"": 5 },
        { ""result"": 1 } ] } }";

    const string S = "UI Root/Sign(Clone)/";

    [Fact]
    public void SigningTodayMarksTheDayAndShowsItsRewardAndASecondSignIsRefused()
    {
        Serve(SignReplies);
        GameClock.Instance.SendMsg();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Sign);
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

    [Fact]
    public void AnUpdateTaskPushFinishesATaskAndTheEggTakesTheThreeTaskPrize()
    {
        Serve(TaskReplies.Replace(@"""add_coin"": 100", @"""coin"": 300"));
        TaskNet.Instance.SendMsg();
        Assert.True(Until(() => CreateTask.Instance.mEveryDayTask.Count == 3));
        m_server.Type(@"push gamelogic.task.updateTask {""finish_task"":[1],""process_task"":[]}");
        Assert.True(Until(() => CreateTask.Instance.mEveryDayTask[0].state == 1));
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Task);
        Engine.Frames(3);
        Assert.Equal("3000/3000", Label(T + "Task1/Progress"));
        Click(T + "img_backgr/egg");
        Assert.True(Until(() => GameMessageMgr.Instance._taskAwardGet));
        Assert.False(GameObject.Find(T + "img_backgr/egg").GetComponent<BoxCollider>().enabled);
        Assert.Equal(300, GameMessageMgr.Instance._taskAwardCoint);
    }
}
