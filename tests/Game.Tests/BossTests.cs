using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The boss fight of the single-player run, driven as the host drives it: after distanceA2 metres (ini/BossConfig.ini)
// BossCombat puts a BossTrigger on the road where a coin was; running into it brings the boss road, the boss's coming,
// the fight (bombs thrown at the lanes, star stones on the road) and its end.
public class BossTests
{
    // a new user's run from the canvas' start button, until the fight is on; the road's scene (MapCreator.scene_id, rolled
    // at random as the road is laid) is held at 0 for boss 4 (the motorbike) or 1 for boss 2 (the monkey)
    static BossCombatBase RunToTheBoss(uint scene, Func<bool> until, Action logIn = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "boss-tests-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        Engine.EchoLog = false;
        Program.Start();
        logIn?.Invoke();
        Program.Run("click Canvas/dating/start");
        s_scene = scene;
        FramesUntil(until, 3000);
        return BossLoader.Instance.bossCombat;
    }

    static uint s_scene;

    static bool Fighting() { return GameObject.Find("UI Root/Boss(Clone)") != null; }

    // hold: the scene is held for a later boss of the run too
    static void FramesUntil(Func<bool> done, int max, bool hold = false)
    {
        var b = BossLoader.Instance.bossCombat;
        for (int i = 0; i < max && !done(); i++)
        {
            if (b.mBossID == 0 || hold) MapCreator.Instance.scene_id = s_scene;
            Engine.Frame(1f / 30);
        }
        Assert.True(done(), "hp " + b.BossHp + " state " + b.BossState + " d " + ScenePath.Instance.TotalPlayerRunDistance + " combat " + b.IsOnBossCombating + " die " + Helper.IsPlayerDie + " ui " + Fighting() + " " + GameObject.Find("UI Root/Boss(Clone)/HpBar/Thumb/Label")?.GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheTriggerOnTheRoadBringsBoss2WhomTheStarStonesBeat()
    {
        BossCombatBase boss = RunToTheBoss(1, () => GameObject.Find("BossTrigger(Clone)") != null);
        Assert.True(ScenePath.Instance.TotalPlayerRunDistance >= 300);          // [CheckCondition] distanceA2
        Assert.Equal(0, boss.mBossID);                                          // not yet: the player runs into it
        FramesUntil(() => GameObject.Find("MainCamera/SmallMonkeyParent/Boss_SmallMonkey(Clone)") != null, 900);
        Engine.Frames(150);
        Program.Run("tap ScenePath/Player");                                    // beside the monkey: no hit
        Engine.Frames(60);
        Assert.False(Fighting());
        WinAMonkeyFight(boss);
        Assert.Equal(800, ScoreMgr.Instance.GetBossScore());                    // KillRewards, the first boss in a row
        Assert.Single(Array.FindAll(boss.GetBossProfs, n => n > 0));            // the treasure chest's prize
        // a later boss-2 fight of the run lays its own road, with its star stones, as the first
        FramesUntil(() => GameObject.Find("MainCamera/SmallMonkeyParent/Boss_SmallMonkey(Clone)") != null, 20000, hold: true);
        Engine.Frames(212);                                                     // till it can be hit, as in the first fight
        WinAMonkeyFight(boss);
    }

    static void WinAMonkeyFight(BossCombatBase boss)
    {
        for (int i = 0; i < 3; i++)
        {
            Program.Run("tap MainCamera/SmallMonkeyParent/Boss_SmallMonkey(Clone)");
            Engine.Frames(20);
        }
        FramesUntil(Fighting, 300);                                             // the monkey flies off, the big one rushes in
        Assert.Equal(2, boss.mBossID);
        Assert.Equal("100%", HpLabel());
        FramesUntil(() => boss.BossHp == 2, 600);                               // a star stone in the middle lane of the boss road
        Assert.Equal("66%", HpLabel());
        FramesUntil(() => GameObject.Find("UI Root/Boss(Clone)/BossBattleResultTip/ResultWin") != null, 600);
        Assert.Equal(0, boss.BossHp);
        FramesUntil(() => !boss.IsOnBossCombating, 900);                        // the treasure chest on the road, its prize, Reset
        FramesUntil(() => !Fighting(), 60);                                     // the panel slides out
    }

    static string HpLabel() { return GameObject.Find("UI Root/Boss(Clone)/HpBar/Thumb/Label").GetComponent<UILabel>().text; }

    // boss 4's bomb, once it can be tapped (its TouchEffect shows)
    static bool BombTappable()
    {
        GameObject bomb = GameObject.Find("ScenePath/BossLoader/BossRoot/New Game Object/ZhaDan(Clone)");
        return bomb != null && bomb.transform.GetChild(0).gameObject.activeSelf;
    }

    static void TapTheBombsBack(BossCombatBase boss)
    {
        for (int hp = 2; hp >= 0; hp--)
        {
            FramesUntil(BombTappable, 300);
            Program.Run("tap ScenePath/BossLoader/BossRoot/New Game Object/ZhaDan(Clone)");
            FramesUntil(() => boss.BossHp == hp, 150);
        }
    }

    [Fact]
    public void Boss4IsBeatenByItsBombsTappedBack()
    {
        BossCombatBase boss = RunToTheBoss(0, Fighting);
        Assert.Equal(4, boss.mBossID);
        // a roll of 1.0 (both ends of Random.Range's floats are in) reaches the probabilities' sum: the last set, not none
        var rng = typeof(UnityEngine.Random).GetField("rng", BindingFlags.NonPublic | BindingFlags.Static);
        object before = rng.GetValue(null);
        rng.SetValue(null, new TopRoll());
        object backSet = typeof(BossCombat).GetMethod("GetRandomBackObstacle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(boss, null);
        object laneSet = typeof(BossCombat).GetMethod("GetRandomObstacleID", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(boss, new object[] { new System.Collections.Generic.List<int> { 1 } });
        rng.SetValue(null, before);
        Assert.NotNull(backSet);
        Assert.Equal(1, laneSet);                                               // ObstacleProbability 1 -> set 1
        TapTheBombsBack(boss);
        boss.Hurt();    // a star stone picked up after the last bomb: the beaten boss stays at 0
        FramesUntil(() => GameObject.Find("UI Root/Boss(Clone)/BossBattleResultTip/ResultWin") != null, 600);
        Assert.Equal(0, boss.BossHp);
        Assert.Equal(1000, ScoreMgr.Instance.GetBossScore());
    }

    class TopRoll : System.Random { public override int Next(int min, int max) { return max - 1; } }

    [Fact]
    public void UntouchedBombsLeaveTheBossWholeAndAfterTheTimeLimitTheFightIsLost()
    {
        BossCombatBase boss = RunToTheBoss(0, Fighting);
        FramesUntil(() => GameObject.Find("UI Root/Boss(Clone)/BossBattleResultTip/ResultLose") != null, 40 * 30 + 300); // TimeLimit 40 s
        Assert.Equal(3, boss.BossHp);
        Assert.Equal(0, ScoreMgr.Instance.GetBossScore());
        FramesUntil(() => !boss.IsOnBossCombating, 300);
        Assert.False(Helper.IsPlayerDie);
        // the later fights come as after a win: a trigger on a coin of the road, passed by in the right lane, goes with
        // its road piece; the next one, run into, brings the next fight
        FramesUntil(() => !Fighting(), 60);
        GameObject trigger = null;
        FramesUntil(() => (trigger = LaidTrigger()) != null, 6000, hold: true);
        FramesUntil(() => !MainPlayerController.Instance.mNoControl, 300, hold: true);  // off the vine road beside it
        Program.Run("swipe right");
        FramesUntil(() => trigger == null || !trigger.activeSelf, 900, hold: true);
        Assert.True(trigger == null);                                           // not run into
        Program.Run("swipe left");
        FramesUntil(Fighting, 6000, hold: true);
    }

    // the BossTrigger that BossCombat put on the road in place of a coin (0.5 up), 1.5 above the road
    static GameObject LaidTrigger()
    {
        Item item = Array.Find(UnityEngine.Object.FindObjectsOfType<Item>(), i => i.typeItem == Item.TypeItem.BossTrigger && i.gameObject.activeInHierarchy && i.transform.localPosition.y == 2f);
        return item?.gameObject;
    }

    // a new user's first boss 4: the scare at its coming and its warning card hold the player; then swipes change lanes,
    // mirrored while the camera looks back at the boss behind
    [Fact]
    public void AfterTheScareAndTheWarningCardThePlayerChangesLanesDuringTheFight()
    {
        MainPlayerController player = null;
        RunToTheBoss(0, () => (player = MainPlayerController.Instance).mNoControl && BossLoader.Instance.bossCombat.mBossID == 4);
        Program.Run("swipe left");
        Engine.Frames(10);
        Assert.Equal(RoadPosition.Middle, player.RoadPos);
        FramesUntil(() => GameObject.Find("UI Root/BossAttention(Clone)") != null, 300);  // its content: GuideTests
        Program.Run("swipe left");
        Engine.Frames(10);
        Assert.Equal(RoadPosition.Middle, player.RoadPos);
        FramesUntil(() => GameObject.Find("UI Root/BossAttention(Clone)") == null, 150);
        Program.Run("swipe left");
        Engine.Frames(15);
        Assert.Equal(RoadPosition.Right, player.RoadPos);
        Program.Run("swipe right");
        Engine.Frames(15);
        Program.Run("swipe right");
        Engine.Frames(15);
        Assert.Equal(RoadPosition.Left, player.RoadPos);
    }

    // boss 4 beaten once (Dead: the difficulty goes up), the next boss 4 of the run comes at difficulty 2, whose back set is
    // a charge (obstacle 106, BumpType 2) at the player's lane; the road tip shows that lane
    static BossCombatBase RunToTheSecondBoss4sCharge(Action logIn = null)
    {
        BossCombatBase boss = RunToTheBoss(0, Fighting, logIn);
        TapTheBombsBack(boss);
        FramesUntil(() => !boss.IsOnBossCombating, 1500);
        FramesUntil(() => GameObject.Find("Effect_Boss_QTE(Clone)") != null, 3000, true);
        Assert.Equal(0f, GameObject.Find("Effect_Boss_QTE(Clone)").transform.localPosition.x);
        return boss;
    }

    [Fact]
    public void TheChargeIsDodgedByALaneChangeThenTheBossFightsFromTheFrontWithItsLaneSets()
    {
        BossCombatBase boss = RunToTheSecondBoss4sCharge();
        Program.Run("swipe left");                                              // the camera looks back: the road's right
        FramesUntil(() => boss.BossState == BossState.Front, 300);              // ChangeSide
        Assert.Equal(RoadPosition.Right, MainPlayerController.Instance.RoadPos);
        Assert.False(Helper.IsPlayerDie);
        FramesUntil(BombTappable, 300);                                         // a lane set's bomb (ObstacleProbability 1 -> set 1)
        Program.Run("tap ScenePath/BossLoader/BossRoot/New Game Object/ZhaDan(Clone)");
        FramesUntil(() => boss.BossHp == 2, 150);
        Program.Run("swipe left");                                              // the camera looks ahead again
        Engine.Frames(15);
        Assert.Equal(RoadPosition.Middle, MainPlayerController.Instance.RoadPos);
    }

    [Fact]
    public void TheChargeKillsAPlayerWhoStaysInItsLane()
    {
        BossCombatBase boss = RunToTheSecondBoss4sCharge();
        FramesUntil(() => Helper.IsPlayerDie, 150);
        Assert.Equal(RoadPosition.Middle, MainPlayerController.Instance.RoadPos);
        Assert.Equal(3, boss.BossHp);
    }

    // logged in with revive potions (item 400), the charge's death is revived (gamelogic.gamepve.revive, the 3-2-1): the
    // fight goes on where it stopped, and the bombs tapped back beat the boss as in a fight without a death
    [Fact]
    public void ARevivedPlayerFightsOnToTheFightsEnd()
    {
        using (GameServerProcess game = new GameServerProcess(@"{ ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.task.list"": { ""reply"": [] }, ""gamelogic.shop.list"": { ""reply"": [] }, ""gamelogic.pet.list"": { ""reply"": [] },
          ""gamelogic.ride.list"": { ""reply"": [] }, ""gamelogic.information.getUserInfo"": { ""reply"": { ""cur_role_id"": 1 } },
          ""gamelogic.gamepve.revive"": { ""reply"": { ""result"": 0 } } }"))
        using (GameServerProcess login = new GameServerProcess(@"{ ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": " + game.Port + @", ""user_id"": 7 } } }"))
        {
            BossCombatBase boss = RunToTheSecondBoss4sCharge(() =>
            {
                MyNet.SocketClient.Instance.Disconnect();
                Lobby.LogIn(login.Port, "player01");
                Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return GameObject.Find("UI Root/DaTing(Clone)") != null; }, 10));
                game.Type(@"push OnAddItems { ""items"": [400], ""itemNums"": [30] }");
                Assert.True(GameServerProcess.Wait(() => { Engine.Frames(1); return game.Printed("-> push"); }, 10));
            });
            FramesUntil(() => Helper.IsPlayerDie, 150);
            Assert.True(GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return !Helper.IsPlayerDie; }, 10));
            Assert.True(game.Printed(@"gamelogic.gamepve.revive {""type"":1}"));
            TapTheBombsBack(boss);
            FramesUntil(() => GameObject.Find("UI Root/Boss(Clone)/BossBattleResultTip/ResultWin") != null, 600);
            FramesUntil(() => !boss.IsOnBossCombating, 900);
            MyNet.SocketClient.Instance.Disconnect();
        }
    }

    // the issue's run: past 300 m the last road piece has no coin, so the trigger's wait (ConditionOkIE) starts again; the
    // player dies at 449 m within it, and no revive takes the road away: the wait ends with the run, no trigger is left over
    [Fact]
    public void TheTriggersWaitEndsWithTheRun()
    {
        int exceptions = 0;
        Action<LogType, string> count = (t, text) => { if (t == LogType.Exception) exceptions++; };
        Engine.Log += count;
        RunToTheBoss(0, () => true);
        foreach (string c in new[] { "frames 20", "swipe up", "frames 2", "swipe down", "frames 35", "swipe left", "frames 62", "swipe up", "frames 82", "swipe up" })
            Program.Run(c);
        Assert.True(GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return ButtonM.Instance.fuhuodaojishi.activeSelf; }, 30));
        Program.Run("click Canvas/FuHuoDaoJiShi/no");
        Engine.Frames(150);
        Assert.Null(GameObject.Find("BossTrigger(Clone)"));
        Program.Run("click Canvas/jiesuan/doublecoin/exit");
        Program.Run("click Canvas/dating/start");
        Engine.Frames(60);
        Assert.False(Helper.IsPlayerDie);
        Engine.Log -= count;
        Assert.Equal(0, exceptions);
    }
}
