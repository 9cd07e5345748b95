using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The single-player run from the lobby's start button (Canvas/dating/start), driven as the host drives it.
public class RunTests
{
    static int s_exceptions; // exceptions logged since the last login
    static RunTests() { Engine.Log += (t, text) => { if (t == LogType.Exception) s_exceptions++; }; }

    static void StartRun()
    {
        // a new user: no saved data
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "run-tests-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        Engine.EchoLog = false;
        Program.Start();
        Program.Run("click Canvas/dating/start");
    }

    [Fact]
    public void StartButtonRunsThePlayerAlongTheRoad()
    {
        StartRun();
        Engine.Frames(30);
        Assert.True(ScenePath.Instance.IsPlaying);
        Assert.True(ScenePath.Instance.TotalPlayerRunDistance > 5);
        Assert.True(int.Parse(GameObject.Find("Canvas/mainset/distance").GetComponent<UnityEngine.UI.Text>().text) > 5); // the HUD
    }

    [Fact]
    public void SwipeLeftMovesToTheLeftLane()
    {
        StartRun();
        Program.Run("swipe left");
        Assert.Equal(RoadPosition.Left, MainPlayerController.Instance.RoadPos);
    }

    [Fact]
    public void CoinsOnTheLaneAreCounted()
    {
        StartRun();
        Engine.Frames(150); // the start road, then the middle coins at z 20, 24 of the next piece
        Assert.Equal(2, ScoreMgr.Instance.GetSingleCoin());
    }

    [Fact]
    public void MagnetOnTheRightLanePullsTheMiddleCoins()
    {
        StartRun();
        Program.Run("swipe right");
        Engine.Frames(240); // the magnet (right, z 28 of the second piece) then the third piece's middle coins
        Assert.Equal(2, ScoreMgr.Instance.GetSingleCoin());
    }

    [Fact]
    public void HittingAnObstacleKillsOffersReviveThenTheResult()
    {
        StartRun();
        Program.Run("swipe left");
        Engine.Frames(200); // the obstacle on the left lane, z 40 of the second piece
        Assert.True(Helper.IsPlayerDie);
        Assert.True(GameObject.Find("Canvas/FuHuoDaoJiShi").activeSelf);
        Program.Run("click Canvas/FuHuoDaoJiShi/no"); // no revive: the result screen
        Assert.True(ButtonM.Instance.jiesuan.activeSelf);
    }

    [Fact]
    public void RestartAfterTheResultRunsAFreshRoad()
    {
        StartRun();
        Program.Run("swipe left");
        Engine.Frames(200);
        Program.Run("click Canvas/FuHuoDaoJiShi/no");
        Helper.OnRestartGame(); // "again" (PauseUIItem.ReStart, JieSuanUIItem)
        Engine.Frames(150);
        Assert.False(Helper.IsPlayerDie);
        Assert.Equal(RoadPosition.Middle, MainPlayerController.Instance.RoadPos);
        Assert.Equal(2, ScoreMgr.Instance.GetSingleCoin());
    }

    [Fact]
    public void PauseButtonStopsTheRunAndContinueGoesOn()
    {
        StartRun();
        Engine.Frames(10);
        Program.Run("click Canvas/mainset/pause");
        float d = ScenePath.Instance.TotalPlayerRunDistance;
        Engine.Frames(30);
        Assert.Equal(d, ScenePath.Instance.TotalPlayerRunDistance);
        Assert.True(ButtonM.Instance.Pause.activeSelf);
        Assert.Equal(0, SoundManager.instance.bgmSound.volume);
        Program.Run("click Canvas/Pause/continue");
        Engine.Frames(10);
        Assert.False(ButtonM.Instance.Pause.activeSelf);
        Assert.Equal(1, SoundManager.instance.bgmSound.volume);    // the music as before the pause
        Assert.Null(GameObject.Find("UI Root/SingleModel(Clone)"));    // the pause's music and sound page goes with it
        Assert.True(ScenePath.Instance.TotalPlayerRunDistance > d);
    }

    // the bamboo copter button of the skill bar (Skill_UI, shown 6.5 s into the run, the button 4 s later)
    static GameObject CopterRun(GameServerProcess server)
    {
        StartRun();
        MyNet.SocketClient.Instance.Disconnect();
        Assert.True(MyNet.SocketClient.Instance.ConnectMasterSvr("127.0.0.1:" + server.Port));
        Engine.Frames(330);
        GameObject button = GameObject.Find("UI Root/Skill(Clone)/SkillButton");
        Assert.True(button.activeInHierarchy);
        Program.Run("click UI Root/Skill(Clone)/SkillButton");
        Assert.True(GameServerProcess.Wait(() => server.Printed("pveUseItem {\"item_id\":300}"), 10));
        return button;
    }

    [Fact]
    public void BambooCopterAskedOfTheServerLiftsThePlayer()
    {
        using (GameServerProcess server = new GameServerProcess(@"{ ""gamelogic.gamepve.pveUseItem"": { ""reply"": { ""result"": 0 } } }"))
        {
            GameObject button = CopterRun(server);
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return !button.activeSelf; }, 10));
            Engine.Frames(2);
            Assert.True(GameMessageMgr.Instance.isUseZhuqingting);
            Assert.True(MainPlayerController.Instance.IsMainPlayerStatusSet(MainPlayerStatus.FLY));
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    [Fact]
    public void BambooCopterTheServerRefusesChangesNothing()
    {
        using (GameServerProcess server = new GameServerProcess(@"{ ""gamelogic.gamepve.pveUseItem"": { ""reply"": { ""result"": 2 } } }"))
        {
            GameObject button = CopterRun(server);
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return server.Printed("-> reply gamelogic.gamepve.pveUseItem"); }, 10));
            Engine.Frames(5);
            Assert.True(button.activeSelf);
            Assert.False(GameMessageMgr.Instance.isUseZhuqingting);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // logged in, a run that ends without a revive sends its result (gamelogic.task.updateTask); the reply opens the result page
    // (JieSuanUIController, JieSuanUIItem)
    [Fact]
    public void LoggedInTheResultGoesToTheServerAndItsReplyOpensTheResultPage()
    {
        StartRunLoggedIn(@"""gamelogic.task.updateTask"": { ""replies"": [ { ""finish_task"": [], ""process_task"": [], ""score"": 900, ""coin"": 12, ""level"": 6, ""oldLevel"": 5 },
          { ""score"": 150, ""coin"": 3, ""level"": 6, ""oldLevel"": 6 } ] }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Func<int, Transform> result = score =>
            {
                Program.Run("swipe left");
                Engine.Frames(200);
                Program.Run("click Canvas/FuHuoDaoJiShi/no");
                Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return JieSuanNet.Instance.resultscore == score && GameObject.Find("UI Root/JieSuan(Clone)") != null; }, 10));
                Engine.Frames(150);
                Assert.False(ButtonM.Instance.jiesuan.activeSelf);    // no offline result (Canvas/jiesuan) beside it
                return GameObject.Find("UI Root/JieSuan(Clone)").transform;
            };
            Assert.True(result(900).Find("ShengjiSprite").gameObject.activeSelf);    // a level-up, 6 from 5
            Program.Run("click UI Root/JieSuan(Clone)/btn_PlayAgain");
            Engine.Frames(90);
            Assert.Null(GameObject.Find("UI Root/JieSuan(Clone)"));
            Assert.True(int.Parse(GameObject.Find("Canvas/mainset/distance").GetComponent<UnityEngine.UI.Text>().text) > 5);
            // the page is kept: the next result, with no task lists, no level-up (6 from 6) and no record, shows none of their marks
            Transform page = result(150);
            foreach (string mark in new[] { "xinjilu", "ShengjiSprite", "ShengjiLabel", "JiangyanTiaoTeXiao", "shengjiTexiao2" })
                Assert.False(page.Find(mark).gameObject.activeSelf);
            Assert.Equal(0, s_exceptions);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // special roads on the road (Scenes/3, 4): the speed pad (JumpPlatform), then the vine road, which holds the
    // seven-second road and its own way back; single player has no combo energy
    [Fact]
    public void TheSpeedPadSpeedsUpAndTheVineRoadTakesThePlayerUpAndBack()
    {
        StartRun();
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return MainPlayerController.Instance.SpeedInc > 0; }, 10));
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return ScenePath.Instance.mIsInVineRoad; }, 10));
        Assert.True(ScenePath.Instance.transform.position.y > 900);
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return GameMessageMgr.Instance.isOnSevenRoad; }, 10));
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return !ScenePath.Instance.mIsInVineRoad; }, 10));
        Assert.False(GameMessageMgr.Instance.isOnSevenRoad);
        Assert.True(ScenePath.Instance.transform.position.y < 1);
        Assert.Equal(0, NormalMainSet.m_sInstance.ComboEnergy);
    }

    // combo: logged in, each coin adds combo energy (Combo.json); a full bar opens the cloud road for 15 s
    [Fact]
    public void LoggedInCoinsFillTheComboBarWhichOpensTheCloudRoad()
    {
        StartRunLoggedIn(@"""gamelogic.gamepve.start"": { ""reply"": { ""result"": 0 } }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Engine.Frames(150);
            Assert.Equal(2, ScoreMgr.Instance.GetSingleCoin());
            Assert.Equal(200, NormalMainSet.m_sInstance.ComboEnergy);
            Assert.Equal("0%", NormalMainSet.m_sInstance.m_cloudadd.text);    // 200 of the code's 40000
            NormalMainSet.m_sInstance.AddCombo(NormalMainSet.m_sInstance.FullEnergySize);    // a full bar, at the top speed
            MainPlayerController.Instance.speed = ScenePath.Instance.end_speed = 60;
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return ScenePath.Instance.mIsInCloud; }, 10));
            Assert.True(ScenePath.Instance.transform.position.y > 900);
            Engine.Frames(15 * 30 + 5);    // the cloud road lasts its 15 s
            Assert.False(ScenePath.Instance.mIsInCloud);
            Assert.True(ScenePath.Instance.transform.position.y < 1);
            Assert.True(ScenePath.Instance.IsPlaying);
            Assert.Equal(0, s_exceptions);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the pet skill: logged in, a pet bought in the wardrobe becomes the current one (pet.setCurrent); in the run
    // the skill bar then offers the pet's skill (Pet.json Skill1 1: speed-up) once the bamboo copter has gone
    static GameObject RunWithABoughtPet(string setCurrentReply, out GameServerProcess login, out GameServerProcess game)
    {
        // plain statics outlive Engine.Reset: the pets owned and the current one
        object pets = typeof(Pet).Assembly.GetType("QPetData").GetProperty("Instance").GetValue(null);
        foreach (string f in new[] { "Pets", "mPetObjLists" }) ((System.Collections.IList)pets.GetType().GetField(f).GetValue(pets)).Clear();
        typeof(Pet).Assembly.GetType("QPetCtrl").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ALLGameTables.ReadAllTables.Instance.Pets.Clear();
        Pet.curPetID = -1;
        StartRunLoggedIn(@"""gamelogic.equipment.list"": { ""reply"": { ""equipments"": [], ""expire_time"": [] } },
          ""gamelogic.pet.buy"": { ""reply"": { ""result"": 0, ""coin"": 700, ""item"": { ""pet_id"": ""$id"", ""expire_time"": 0, ""forever"": 1, ""level"": 1 } } },
          ""gamelogic.pet.setCurrent"": { ""reply"": " + setCurrentReply + " }", out login, out game, false);
        const string P = "UI Root/JiaoSeAll(Clone)/Panel/2PanelPet/PetUI";
        Program.Run("click UI Root/DaTing(Clone)/zhuangban");
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return GameObject.Find("UI Root/JiaoSeAll(Clone)") != null; }, 10));
        Engine.Frames(5);
        Program.Run("click UI Root/JiaoSeAll(Clone)/2PetTab");
        Program.Run("click " + P + "/PetBuyBtn");
        Program.Run("click " + P + "/BuyUI/Yes");
        GameServerProcess g = game;
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return g.Printed("-> reply gamelogic.pet.setCurrent"); }, 10));
        Engine.Frames(5);
        Program.Run("click Canvas/dating/start");
        Engine.Frames(620); // the skill bar at 6.5 s, the copter leaves 10 s later in 3 s, then the pet's button comes
        return GameObject.Find("UI Root/Skill(Clone)/PetSkill");
    }

    [Fact]
    public void TheCurrentPetsSkillDoublesTheSpeedThenCoolsDown()
    {
        GameObject button = RunWithABoughtPet(@"{ ""result"": 0 }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Assert.Equal(30001, Pet.curPetID);
            Assert.True(button.activeInHierarchy);
            float speed = MainPlayerController.Instance.Speed;
            Program.Run("click UI Root/Skill(Clone)/PetSkill");
            Engine.Frames(2);
            Assert.True(MainPlayerController.Instance.Speed > 1.8f * speed); // Skill.json BuffTime 5 s, skill.ini AddSpeedCoef 2
            Assert.False(button.GetComponent<Collider>().enabled);           // cooling down (Skill.json CDTime)
            Engine.Frames(6 * 30);
            Assert.True(MainPlayerController.Instance.Speed < 1.5f * speed);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    [Fact]
    public void APetTheServerDoesNotSetGivesNoPetSkill()
    {
        GameObject button = RunWithABoughtPet(@"{ ""result"": 1 }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Assert.Equal(-1, Pet.curPetID);
            Assert.False(button != null && button.activeInHierarchy);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the account's login from the single lobby's settings (as AccountTests), then the canvas' start button
    static void StartRunLoggedIn(string replies, out GameServerProcess login, out GameServerProcess game, bool start = true)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "run-tests-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        Engine.EchoLog = false;
        MyNet.SocketClient.Instance.Disconnect();
        ZhuceRootNode.IsGoPVE = false;    // an earlier test's again: its run's loading
        Program.Start();
        game = new GameServerProcess(@"{ ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.task.list"": { ""reply"": [] }, ""gamelogic.shop.list"": { ""reply"": [] },
          ""gamelogic.pet.list"": { ""reply"": [] }, ""gamelogic.ride.list"": { ""reply"": [], ""pushes"": [ { ""route"": ""OnNewLevel"", ""body"": { ""level"": 5 } } ] },
          ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
          ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1 } }, " + replies + " }");
        login = new GameServerProcess(@"{ ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": " + game.Port + @", ""user_id"": 7, ""username"": ""$username"" } } }");
        CheckEnv.Instance.ipAddr = "127.0.0.1:" + login.Port;
        Program.Run("click UI Root/SingleDaTing(Clone)/SettingButton");
        Engine.Frames(40);
        Program.Run("click UI Root/Setting(Clone)/Account/Down");
        Program.Run("click UI Root/Setting(Clone)/Account/List/ChangeAccount");
        Program.Run("type UI Root/LogIn(Clone)/Login/Account player01");
        Program.Run("type UI Root/LogIn(Clone)/Login/Password secret01");
        Program.Run("click UI Root/LogIn(Clone)/Login/LoginButton");
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return GameObject.Find("UI Root/DaTing(Clone)") != null; }, 10));
        s_exceptions = 0;
        if (start) Program.Run("click Canvas/dating/start");
    }

    // the online lobby's start: the loading page replaces the lobby, then the run with its HUD and the money bar away;
    // pausing opens the pause page, whose continue counts 3-2-1 (the FuHuoDaoJiShi page) and goes on, and whose back
    // returns to the lobby and its money bar
    [Fact]
    public void LoggedInTheLobbysStartRunsAndThePausePageContinuesOrGoesBack()
    {
        Lobby.FreshMoneyBar();
        StartRunLoggedIn(@"""gamelogic.gamepve.start"": { ""reply"": { ""result"": 0 } }", out GameServerProcess login, out GameServerProcess game, false);
        using (login) using (game)
        {
            Program.Run("click UI Root/DaTing(Clone)/StartGame");
            Assert.Null(GameObject.Find("UI Root/DaTing(Clone)"));    // the loading page (zhuCe) replaces the lobby
            Assert.True(GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return ScenePath.Instance.TotalPlayerRunDistance > 10; }, 30));
            Assert.True(GameServerProcess.Wait(() => game.Printed("<- gamelogic.gamepve.start {\"type\":0}"), 10));
            Assert.True(int.Parse(GameObject.Find("Canvas/mainset/distance").GetComponent<UnityEngine.UI.Text>().text) > 5);
            Transform money = GameObject.Find("UI Root/Money(Clone)").transform;
            Assert.True(money.localPosition.z < -1000);
            Program.Run("click Canvas/mainset/pause");
            float d = ScenePath.Instance.TotalPlayerRunDistance;
            Program.Run("click UI Root/Pause(Clone)/Continue");
            Engine.Frames(60);
            Assert.Equal(d, ScenePath.Instance.TotalPlayerRunDistance);
            Engine.Frames(60);
            Assert.True(ScenePath.Instance.TotalPlayerRunDistance > d);
            Assert.False(ButtonM.Instance.Pause.activeSelf);
            Program.Run("click Canvas/mainset/pause");
            Program.Run("click UI Root/Pause(Clone)/BackToMainPage");
            Assert.NotNull(GameObject.Find("UI Root/DaTing(Clone)"));
            Assert.Equal(new Vector3(0, 50, 0), money.localPosition);
            Assert.False(ScenePath.Instance.IsPlaying);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the revive online: logged in, a death with a potion in the bag (item 400) asks the server to revive with it
    // (gamelogic.gamepve.revive, type 1); its result 0 takes the potion off the bag, and the 3-2-1 (Canvas/fuhuo) revives
    static void DieLoggedIn(string reviveReply, string push, out GameServerProcess login, out GameServerProcess game)
    {
        ALLGameTables.ReadAllTables.Instance.Shops.Clear(); // the bag and the diamonds are plain statics
        ScoreMgr.zuanshinum = 0;
        FuHuoNet.mShowType = 0;
        StartRunLoggedIn(@"""gamelogic.gamepve.revive"": { ""reply"": " + reviveReply + " }", out login, out game);
        game.Type("push " + push);
        GameServerProcess g = game;
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return g.Printed("-> push"); }, 10));
        Engine.Frames(5);
        Program.Run("swipe left");
        Engine.Frames(200); // the obstacle on the left lane
        Assert.True(Helper.IsPlayerDie);
    }

    [Fact]
    public void LoggedInADeathWithAPotionAsksTheServerToReviveWhoseAcceptTakesThePotion()
    {
        DieLoggedIn(@"{ ""result"": 0 }", @"OnAddItems { ""items"": [400], ""itemNums"": [2] }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return ALLGameTables.ReadAllTables.Instance.GetNumByShopID(400) == 1; }, 10));
            Assert.True(game.Printed(@"gamelogic.gamepve.revive {""type"":1}"));
            float d = ScenePath.Instance.TotalPlayerRunDistance;
            Engine.Frames(150);
            Assert.False(Helper.IsPlayerDie);
            Assert.True(ScenePath.Instance.TotalPlayerRunDistance > d + 10);
            Assert.False(ButtonM.Instance.fuhuodaojishi.activeSelf);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the server refuses (result 1): the potion stays in the bag and the tips turn to type 3 (no potion, no diamonds):
    // 4 s on, the revive page's recharge countdown runs
    [Fact]
    public void LoggedInARefusedReviveKeepsThePotion()
    {
        DieLoggedIn(@"{ ""result"": 1 }", @"OnAddItems { ""items"": [400], ""itemNums"": [2] }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return FuHuoNet.mShowType == 3; }, 10));
            Assert.Equal(2, ALLGameTables.ReadAllTables.Instance.GetNumByShopID(400));
            Engine.Frames(160);
            Assert.StartsWith("Wuj_text_0", GameObject.Find("UI Root/FuHuo(Clone)/Chongzhi/Num").GetComponent<UISprite>().spriteName);
            Assert.Equal(0, s_exceptions);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the server's revives for non-VIPs are used up (result 2): the result to the server, and no revive tips after it
    [Fact]
    public void LoggedInNoRevivesLeftEndsTheRun()
    {
        DieLoggedIn(@"{ ""result"": 2 }", @"OnAddItems { ""items"": [400], ""itemNums"": [2] }", out GameServerProcess login, out GameServerProcess game);
        using (login) using (game)
        {
            Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return game.Printed("<- gamelogic.task.updateTask"); }, 10));
            Engine.Frames(60);
            Assert.False(ButtonM.Instance.jiesuan.activeSelf);
            Assert.False(ButtonM.Instance.fuhuodaojishi.activeSelf);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }
}
