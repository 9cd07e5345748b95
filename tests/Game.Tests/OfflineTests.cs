/*
 * Each test writes a fresh PlayerPrefs.json into its own temp folder, points GAME_DATA_DIR at it,
 * resets the engine and starts the program. It then drives the canvas with path clicks and counted
 * frames, and checks UI state, saved ints and captured log lines. The static constructor hooks
 * Engine.Log once for the class. Start clears the list after startup, so log assertions only see
 * lines caused by the test's own clicks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The offline front end on scene 1's canvas (ButtonM, choserole_be, the lobby/shop behaviour tree), driven by clicks.
public class OfflineTests
{
    static readonly List<string> s_log = new List<string>();
    static OfflineTests() { Engine.Log += (t, s) => s_log.Add(s); }

    // Starts the program as the host does, with a fresh save holding these ints.
    static void Start(string prefsInts = "{}")
    {
        // The "N" format gives 32 hex digits with no hyphens, so no two tests share a save folder.
        string dir = Path.Combine(Path.GetTempPath(), "offline-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // prefsInts goes in as raw JSON, so the default "{}" writes {"ints":{}}, an empty save.
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"ints\":" + prefsInts + "}");
        // Set before Engine.Reset and Program.Start, so the program starts on this folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Engine.Reset();
        Engine.EchoLog = false;
        Program.Start();
        // Startup's own log lines are dropped here, so Contains checks below only match later
        // actions.
        s_log.Clear();
    }

    static GameObject Go(string path) { return GameObject.Find(path); }
    /// <summary>
    /// Clicks go through the same Program.Run command path as "swipe left".
    /// </summary>
    static void Click(string path) { Program.Run("click " + path); }

    [Fact]
    public void StartButtonRunsTheLoadingBarThenUncoversTheLobby()
    {
        Start();
        Click("Canvas/uuRoot/btn");
        // Logged during the click itself, before any frame has run.
        Assert.Contains("admob: interstitial asked for, none loaded", s_log);
        Engine.Frames(30);
        Assert.True(Go("Canvas/uuRoot/progress").activeSelf);
        // 30 + 130 = 160 frames after the click, the bar reads "100%" and uuRoot is gone.
        Engine.Frames(130);
        Assert.Equal("100%", ButtonM.Instance.progressValue.text);
        Assert.False(ButtonM.Instance.uuRoot.activeSelf);
        Assert.True(ButtonM.Instance.dating.activeInHierarchy);
    }

    [Fact]
    public void BuyingARoleSpendsCoinsAndMakesItTheChosenOne()
    {
        // 30 coins: role 3 costs 20, leaving the 10 checked below.
        Start("{\"GAMECOINNUM\":30}");
        Click("Canvas/dating/shopbtn");
        Click("Canvas/shop/B3");
        Click("Canvas/shop/unlock");
        Assert.Equal(10, MM_DATA.GetCoinData());
        // ppllaayyid3 = 1 marks role 3 as bought; ppllaayyid holds the chosen id, 3.
        Assert.Equal(1, PlayerPrefs.GetInt("ppllaayyid3"));
        Assert.Equal(3, PlayerPrefs.GetInt("ppllaayyid"));
        Click("Canvas/shop/close");
        // showrole is zero-based: index 2 is role 3's model, now under rolePos.
        Assert.Same(ButtonM.Instance.rolePos, ButtonM.Instance.showrole[2].transform.parent);
        Assert.Contains("B_T12", Player.MainPlayer.chooseModel.name); // the run's model follows the choice
    }

    [Fact]
    public void ARoleNotBoughtIsNotChosenAndTooFewCoinsBuyNothing()
    {
        // 5 coins is below role 2's price of 10 shown on the unlock button.
        Start("{\"GAMECOINNUM\":5}");
        Click("Canvas/dating/shopbtn");
        Click("Canvas/shop/B2");
        Assert.True(Go("Canvas/shop/unlock").activeSelf);
        Assert.Equal("10", Go("Canvas/shop/unlock/price").GetComponent<UnityEngine.UI.Text>().text);
        Click("Canvas/shop/unlock");
        Assert.Equal(5, MM_DATA.GetCoinData());
        Assert.Equal(0, PlayerPrefs.GetInt("ppllaayyid2"));
        // With nothing bought, the chosen role stays at id 1.
        Assert.Equal(1, ButtonM.Instance.GetRoleId());
    }

    [Fact]
    public void TheShopButtonSwapsLobbyAndShopThroughTheBehaviourTree()
    {
        Start();
        Click("Canvas/dating/shopbtn");
        // The swap only shows after frames run, not in the click itself.
        Engine.Frames(2);
        Assert.False(ButtonM.Instance.dating.activeSelf);
        Assert.False(ButtonM.Instance.dating1.activeSelf);
        Assert.True(ButtonM.Instance.shop1.activeSelf);
        Click("Canvas/shop/close");
        Engine.Frames(2);
        Assert.True(ButtonM.Instance.dating.activeSelf);
        Assert.True(ButtonM.Instance.dating1.activeSelf);
        Assert.False(ButtonM.Instance.shop1.activeSelf);
    }

    [Fact]
    public void ScoreKeepsTheBestAndCoinsNeverGoBelowZero()
    {
        Start("{\"GAMECOINNUM\":5}");
        // A lower score leaves the best (120) in place, and 5 - 8 = -3 is held at 0.
        MM_DATA.SetScoreData(120);
        MM_DATA.SetScoreData(80);
        MM_DATA.addCoin(-8);
        Assert.Equal(120, MM_DATA.GetScoreData());
        Assert.Equal(0, MM_DATA.GetCoinData());
    }

    [Fact]
    public void ReviveWithNoVideoLoadedGoesToTheResultScreen()
    {
        Start();
        Click("Canvas/dating/start");                   // a run (its boss's trigger wait ends with it)
        // Cleared after the run's start, so the interstitial line checked below must come from the
        // revive path.
        s_log.Clear();
        ButtonM.Instance.fuhuodaojishi.SetActive(true); // as NormalMainSet.ShowFuHuoTips does on a death
        Click("Canvas/FuHuoDaoJiShi/yes");
        Assert.False(ButtonM.Instance.fuhuodaojishi.activeSelf);
        Assert.True(ButtonM.Instance.jiesuan.activeSelf);
        Assert.True(ButtonM.Instance.jiesuan.transform.Find("doublecoin").gameObject.activeSelf);
        Assert.Contains("admob: hide banner", s_log);
        Assert.DoesNotContain("admob: interstitial asked for, none loaded", s_log);
        // The interstitial is asked for only after these 31 frames, not at the click.
        Engine.Frames(31);
        Assert.Contains("admob: interstitial asked for, none loaded", s_log);
        Click("Canvas/jiesuan/doublecoin/double"); // watch a video for double coins: none loaded
        Assert.Contains("admob: reward video asked for, none loaded", s_log);
    }

    // a run's coins and score are kept when it ends; the result's exit goes back to the lobby, whose start runs again;
    // after a restart (the same saved data) the coins buy a role
    [Fact]
    public void ARunsCoinsAreKeptAndBuyARoleAfterARestart()
    {
        Start();
        Click("Canvas/dating/start");
        Engine.Frames(600);                   // sixteen coins on the middle lane
        Program.Run("swipe left");
        Engine.Frames(300);                   // an obstacle
        Click("Canvas/FuHuoDaoJiShi/no");
        // The save began at 0 coins, so the saved total equals this run's coins.
        Assert.Equal(ScoreMgr.Instance.GetSingleCoin(), MM_DATA.GetCoinData());
        // At least 10, enough for role 2 after the restart.
        Assert.True(MM_DATA.GetCoinData() >= 10);
        Assert.Equal(MM_DATA.GetScoreData().ToString(), Go("Canvas/jiesuan/score").GetComponent<UnityEngine.UI.Text>().text);
        Click("Canvas/jiesuan/doublecoin/exit");
        Assert.False(ButtonM.Instance.jiesuan.activeSelf);
        Assert.True(ButtonM.Instance.dating.activeSelf);
        Click("Canvas/dating/start");
        Engine.Frames(30);
        // After 30 frames the second run has moved more than 5 and the player is alive.
        Assert.True(ScenePath.Instance.TotalPlayerRunDistance > 5 && !Helper.IsPlayerDie);

        int coins = MM_DATA.GetCoinData();
        // Start() is not called here, so GAME_DATA_DIR and its save file stay as the run left
        // them.
        Engine.Reset();                       // the program again, on the same saved data
        Program.Start();
        Click("Canvas/dating/shopbtn");
        Assert.Equal(coins.ToString(), Go("Canvas/shop/coin").GetComponent<UnityEngine.UI.Text>().text);
        Click("Canvas/shop/B2");
        Click("Canvas/shop/unlock");
        // Role 2's price of 10 comes off the carried coins.
        Assert.Equal(coins - 10, MM_DATA.GetCoinData());
        Assert.Equal(2, ButtonM.Instance.GetRoleId());
    }

    [Fact]
    public void TheLobbySettingsButtonOpensAndClosesTheSettings()
    {
        Start();
        Engine.Frames(160);
        Click("Canvas/dating/setting");
        Assert.True(ButtonM.Instance.Setting.activeSelf);
        Click("Canvas/Setting/close");
        Assert.False(ButtonM.Instance.Setting.activeSelf);
    }
}
