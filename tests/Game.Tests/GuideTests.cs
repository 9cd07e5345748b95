// The new-player guide as a new player meets it: logged in from the start, the guide status coming with the game
// server's enter reply; the story, the character pick, the guided first run, the nickname, the lobby.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GuideTests : IDisposable
{
    const string LoginReplies = @"{
      ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 9, ""username"": ""$username"" } } }";
    // a new player's data: no tasks, goods, pets or rides
    const string GameReplies = @"{
      ""connector.main.enter"": { ""reply"": { ""result"": 0, ""guide_status"": STATUS } },
      ""gamelogic.task.list"": { ""reply"": [ { ""task_id"": 1, ""state"": 0, ""value"": 0, ""coin"": 100 }, { ""task_id"": 2, ""state"": 0, ""value"": 0, ""coin"": 100 }, { ""task_id"": 4, ""state"": 0, ""value"": 0, ""coin"": 100 } ] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] },
      ""gamelogic.guide.setStatus"": { ""reply"": { ""result"": SETSTATUS } },
      ""gamelogic.information.getName"": { ""replies"": [ { ""nickname"": ""飞毛腿"" }, { ""nickname"": ""小豆豆"" } ] },
      ""gamelogic.information.changeName"": { ""replies"": [ { ""result"": 2 }, { ""result"": 0 } ] },
      ""gamelogic.equipment.list"": { ""reply"": { ""equipments"": [], ""expire_time"": [] } },
      ""gamelogic.pet.buy"": { ""reply"": { ""result"": 0, ""coin"": 700, ""item"": { ""pet_id"": ""$id"", ""expire_time"": 0, ""forever"": 1, ""level"": 1 } } },
      ""gamelogic.pet.setCurrent"": { ""reply"": { ""result"": 0 } } }";
    const string L = "UI Root/LogIn(Clone)/Login/";
    const string H = "UI Root/NewComer(Clone)/Help_Start/";
    const string N = "UI Root/NewComerDating(Clone)/SetName/";

    readonly string m_data = Path.Combine(Path.GetTempPath(), "guide-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_login, m_game;

    public GuideTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        Lobby.FreshTips();
        MyNet.SocketClient.Instance.Disconnect();
        ZhuceRootNode.IsGoPVE = false;          // a task's "go" of an earlier test holds the next runner at the start
        Program.Start();
    }

    public void Dispose()
    {
        Engine.Log -= Logged;
        Lobby.FreshTips();
        MyNet.SocketClient.Instance.Disconnect();
        if (m_login != null) m_login.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // logs in from the single lobby (settings, account list, change account) with a fresh account
    void LogIn(int guideStatus, int setStatusResult = 0)
    {
        m_game = new GameServerProcess(GameReplies.Replace("SETSTATUS", setStatusResult.ToString()).Replace("STATUS", guideStatus.ToString()));
        m_login = new GameServerProcess(LoginReplies.Replace("PORT", m_game.Port.ToString()));
        Lobby.LogIn(m_login.Port, "newbie01");
    }

    // the guided run: each tip stops the runner until its swipe (the last, the sinking road's, takes any), then the guide
    // ends in the single lobby
    void RunTheGuide()
    {
        foreach (string dir in new[] { "left", "right", "up", "down", "up" })
        {
            Assert.True(Until(() => Find(H + "TipBox") != null));
            Program.Run("swipe " + dir);
        }
        Assert.True(Until(() => Find("UI Root/SingleDaTing(Clone)") != null));
    }

    // a player back from the guided run names themselves (the server's first name) and is in the lobby; the guide's
    // helper (NewComer) stays
    void ToTheLobbyAfterTheGuidedRun()
    {
        LogIn(3);
        RunTheGuide();
        Click("UI Root/SingleDaTing(Clone)/DaTingButton");
        Assert.True(Until(() => Label(N + "InputBox/Label") == "飞毛腿"));
        Click(N + "butt");
        Assert.True(Until(() => Find(N + "FeiFaLabel") != null));            // result 2 first
        Click(N + "butt");
        Assert.True(Until(() => Find("UI Root/DaTing(Clone)") != null));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":2059}")));
        Engine.Log += Logged;
    }

    readonly System.Collections.Generic.List<string> m_log = new System.Collections.Generic.List<string>();
    void Logged(LogType type, string text) { m_log.Add(text); }

    string Tip() { return Find(H + "TipBox") != null ? Label(H + "TipBox/Text") : null; }

    // frames (no waiting on the server) until done, at most a minute of the game (or the frames given)
    static bool FramesUntil(Func<bool> done, int frames = 1800)
    {
        for (int i = 0; i < frames && !done(); i++) Engine.Frame(1f / 30);
        return done();
    }

    // until the guide stops the time for a tip
    string PausedTip()
    {
        FramesUntil(() => Time.timeScale == 0 && Tip() != null);
        return Tip();
    }

    static GameObject Find(string path) { return GameObject.Find(path); }
    static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
    static void Click(string path) { UICamera.Notify(Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 30); }

    [Fact]
    public void ANewPlayerPicksACharacterAndIsGuidedThroughTheFirstRun()
    {
        Engine.Log += Logged;
        LogIn(0);
        Assert.True(Until(() => Find(H + "selectTip") != null));           // story done: the capsules wait for a pick
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":1}")));
        Engine.Frames(15);                                                    // the capsules open to taps after 0.3 s
        Program.Run("tap 124 568");                                           // the left capsule: role 1 (its head blinks: UVOffset)
        Assert.True(Until(() => Find(H + "ConfirmBtn") != null));
        Assert.Equal(1, Role.curRoleID);
        Click(H + "ConfirmBtn");
        Assert.True(Until(() => Find(H + "BeginGameBtn") != null));          // after the helper's tips
        Click(H + "BeginGameBtn");
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":3}")));
        Assert.NotNull(Find("Canvas/mainset"));                              // the run's HUD

        Assert.True(Until(() => Find(H + "TipBox") != null));
        Assert.Equal("向左滑动，躲开障碍", Label(H + "TipBox/Text"));
        float z = MainPlayerController.Instance.transform.position.z;
        Program.Run("swipe right");                                           // locked: only left is open
        Engine.Frames(30);
        Assert.NotNull(Find(H + "TipBox"));
        Assert.Equal(z, MainPlayerController.Instance.transform.position.z);  // held at the tip
        RunTheGuide();
        Assert.True(GameServerProcess.Wait(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":2051}"), 10));   // the sinking road's tip seen
        Assert.NotNull(Find("UI Root/SingleDaTing(Clone)/DaTingButton/XinShouEffect"));   // the way on, marked
        Assert.DoesNotContain(m_log, l => l.Contains("Exception:"));          // no boss yet for the combo's check (DaojishiCombo)
    }

    [Fact]
    public void AfterTheGuidedRunTheNewPlayerNamesThemselvesAndTheFirstTaskEndsTheGuide()
    {
        LogIn(3);                                                             // came back after the pick: the guided run again
        RunTheGuide();
        Click("UI Root/SingleDaTing(Clone)/DaTingButton");
        Assert.True(Until(() => Label(N + "InputBox/Label") == "飞毛腿"));  // the server's first name for the player
        Click(N + "Sprite");                                                  // the dice: another name
        Assert.True(Until(() => Label(N + "InputBox/Label") == "小豆豆"));

        Click(N + "butt");
        Assert.True(Until(() => Find(N + "FeiFaLabel") != null));
        Assert.Equal("昵称已被使用，请重新输入！", Label(N + "FeiFaLabel"));  // result 2: taken
        Click(N + "butt");
        Assert.True(Until(() => Find("UI Root/DaTing(Clone)") != null));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed(@"gamelogic.information.changeName {""name"":""小豆豆""}"), 10));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":2059}")));
        Assert.Null(Find("UI Root/NewComerDating(Clone)"));
        Assert.Equal("小豆豆", MainPlayerController.Instance.m_strUserName);

        Assert.NotNull(Find(H + "back"));                                     // the guide's shade stays over the lobby
        Click("UI Root/DaTing(Clone)/Task");                                  // until the first task's "go" ends the guide
        Click("UI Root/Task(Clone)/Task1/Go/btn_go1");
        Assert.False(CheckEnv.Instance.IsForceGuide);
        Assert.Null(Find(H + "back"));
    }

    [Fact]
    public void AnEmptyNicknameIsNotSent()
    {
        LogIn(3);
        RunTheGuide();
        Click("UI Root/SingleDaTing(Clone)/DaTingButton");
        Assert.True(Until(() => Label(N + "InputBox/Label") == "飞毛腿"));
        Find(N + "InputBox").GetComponent<UIInput>().value = "";
        Click(N + "butt");
        Assert.Equal("请输入昵称！", Label(N + "FeiFaLabel"));
        Engine.Frames(30);
        Assert.False(m_game.Printed("gamelogic.information.changeName"));
    }

    [Fact]
    public void APlayerWhoseGuideIsDoneGoesStraightToTheLobby()
    {
        LogIn(11);
        Assert.True(Until(() => Find("UI Root/DaTing(Clone)") != null));
        Assert.Null(Find("UI Root/NewComer(Clone)"));
        Assert.False(CheckEnv.Instance.IsForceGuide);
    }

    [Fact]
    public void AGuideStatusTheServerRefusesShowsATip()
    {
        LogIn(0, 1);
        Assert.True(Until(() => Find("UI Root/Tips(Clone)") != null));
        Assert.Contains("连接不上服务器数据发送失败", Program.Tree("UI Root/Tips(Clone)"));
    }

    // the first boss of a new player (online, the StartBossOrangutan bit not set) is boss 2 with the guide: its tips
    // stop the time and open one direction, until the fight ends with the bit set
    [Fact]
    public void TheFirstBossIsFoughtWithTheGuidesTips()
    {
        ToTheLobbyAfterTheGuidedRun();
        Program.Run("click Canvas/dating/start");
        Assert.True(FramesUntil(() => Tip() == "小心，Boss来了！", 3600));             // as the boss road comes
        Assert.Contains("新引Boss", m_log);
        Assert.True(FramesUntil(() => Find("MainCamera/SmallMonkeyParent/Boss_SmallMonkey(Clone)") != null));
        Engine.Frames(150);
        for (int i = 0; i < 3; i++)
        {
            Program.Run("tap MainCamera/SmallMonkeyParent/Boss_SmallMonkey(Clone)");
            Engine.Frames(20);
        }
        Assert.True(FramesUntil(() => Find("UI Root/BossAttention(Clone)") != null));   // the boss's card on the first meeting
        Assert.Equal("Boss_img_01", Find("UI Root/BossAttention(Clone)/NameSprite").GetComponent<UISprite>().spriteName);

        Assert.Equal("向左滑动，躲开Boss的冲撞", PausedTip());                  // the charge (obstacle 105)
        Program.Run("swipe right");                                              // locked: only left is open
        Engine.Frames(10);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("向左滑动，躲开Boss的冲撞", Tip());
        Program.Run("swipe left");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("向右滑动，躲开Boss的攻击", PausedTip());                  // obstacle 103 at the right lane
        Program.Run("swipe right");
        Assert.Equal("向上滑动，跳过Boss的金箍棒", PausedTip());                // the bomb (obstacle 102) thrown at the middle lane
        Program.Run("swipe up");
        Assert.Equal("划开飞来的东西", PausedTip());                            // at 70 % of its flight: tap it
        Assert.Equal("100%", Label("UI Root/Boss(Clone)/HpBar/Thumb/Label"));    // the star stones lie in the lane the guide sent the player to
        Vector3 bomb = Camera.main.WorldToScreenPoint(UnityEngine.Object.FindObjectOfType<TouchableBossItem>().transform.position);
        Program.Run("tap " + bomb.x + " " + bomb.y);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Tip());
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":2075}")));   // StartBossOrangutan
        Assert.NotNull(Find("UI Root/Boss(Clone)/BossBattleResultTip/ResultWin"));
        Assert.True(FramesUntil(() => !BossLoader.Instance.bossCombat.IsOnBossCombating));      // the fight is over, the run goes on
        Assert.Equal(1, Time.timeScale);
        Assert.False(Helper.IsPlayerDie);
    }

    // the pet skill's weak guide: the first time the pet's skill button comes, it is marked and the guide's state named;
    // the first use clears the mark and sets the PetWickSkill bit
    [Fact]
    public void ThePetSkillButtonIsMarkedUntilItsFirstUse()
    {
        object pets = typeof(Pet).Assembly.GetType("QPetData").GetProperty("Instance").GetValue(null);
        foreach (string f in new[] { "Pets", "mPetObjLists" }) ((System.Collections.IList)pets.GetType().GetField(f).GetValue(pets)).Clear();
        typeof(Pet).Assembly.GetType("QPetCtrl").GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        ALLGameTables.ReadAllTables.Instance.Pets.Clear();
        Pet.curPetID = -1;
        ToTheLobbyAfterTheGuidedRun();
        const string P = "UI Root/JiaoSeAll(Clone)/Panel/2PanelPet/PetUI/";
        Click("UI Root/DaTing(Clone)/zhuangban");
        Assert.True(Until(() => Find("UI Root/JiaoSeAll(Clone)") != null));
        Engine.Frames(5);
        Click("UI Root/JiaoSeAll(Clone)/2PetTab");
        Click(P + "PetBuyBtn");
        Click(P + "BuyUI/Yes");
        Assert.True(Until(() => m_game.Printed("-> reply gamelogic.pet.setCurrent")));
        Engine.Frames(5);
        Program.Run("click Canvas/dating/start");
        Assert.True(FramesUntil(() => Find("UI Root/Skill(Clone)/PetSkill") != null));
        Assert.NotNull(Find("UI Root/Skill(Clone)/PetSkill/XinShouEffect"));
        Assert.Contains("播放宠物技能的弱性引导序列帧", m_log);
        Program.Run("click UI Root/Skill(Clone)/PetSkill");
        Assert.Null(Find("UI Root/Skill(Clone)/PetSkill/XinShouEffect"));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.guide.setStatus {""status"":2571}")));   // 2059 | PetWickSkill
    }

    // boss 4's weak guide (StartBossLocomotive, not set in a single player's CheckEnv status): its card on the first meeting
    [Fact]
    public void TheFirstMeetingWithBoss4ShowsItsCard()
    {
        Program.Run("click Canvas/dating/start");
        Assert.True(FramesUntil(() =>
        {
            if (BossLoader.Instance.bossCombat.mBossID == 0) MapCreator.Instance.scene_id = 0;   // the road's scene: boss 4
            return Find("UI Root/BossAttention(Clone)") != null;
        }));
        Assert.Equal("Boss_img_02", Find("UI Root/BossAttention(Clone)/NameSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("1000", Label("UI Root/BossAttention(Clone)/FenShu"));                          // KillRewards
        Assert.True(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossLocomotive));
        Assert.True(FramesUntil(() => Find("UI Root/BossAttention(Clone)") == null));               // it goes after 2 s
    }
}
