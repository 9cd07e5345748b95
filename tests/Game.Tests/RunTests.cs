using System;
using System.IO;
using UnityEngine;
using Xunit;

// The single-player run from the lobby's start button (Canvas/dating/start), driven as the host drives it.
public class RunTests
{
    static void StartRun()
    {
        // a new user: no saved data
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "run-tests-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        Engine.EchoLog = false;
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60);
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
    public void PauseStopsTheRun()
    {
        StartRun();
        Engine.Frames(10);
        ButtonM.Instance.Pauses(true);
        float d = ScenePath.Instance.TotalPlayerRunDistance;
        Engine.Frames(30);
        Assert.Equal(d, ScenePath.Instance.TotalPlayerRunDistance);
        Assert.True(ButtonM.Instance.Pause.activeSelf);
    }
}
