// Start, screen navigation, dialogs and settings, through the scenes the host builds and its typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    // A fresh world with its saved data in its own folder; the logo scene loads scene 1, which shows the lobby.
    static void Boot(string dataDir)
    {
        // The variable is set before Engine.Reset and Program.Start so the boot that follows uses
        // this folder; a new folder per test starts from no saved data, while booting twice on one
        // folder (the music test) sees what the first boot saved.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Engine.Reset();
        Lobby.FreshTips();
        Program.Start();
    }

    /// <summary>
    /// Only builds the path and creates no folder; the Guid in "N" form is 32 hex digits without
    /// dashes, so every call gives a new name.
    /// </summary>
    static string NewDataDir() { return Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N")); }

    [Fact]
    public void StartShowsTheSinglePlayerLobbyWithTheMenuMusic()
    {
        Boot(NewDataDir());
        Assert.NotNull(GameObject.Find("UI Root/SingleDaTing(Clone)"));
        Assert.Null(GameObject.Find("UI Root/zhuCe(Clone)"));
        AudioSource bgm = GameObject.Find("Sound/Music").GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.Equal("Music_Menu", bgm.clip.name);
    }

    [Fact]
    public void SettingButtonOpensSettingsAndCloseGoesBackToTheLobby()
    {
        Boot(NewDataDir());
        Program.Run("click UI Root/SingleDaTing(Clone)/SettingButton");
        // Two frames of 1/30 s each give the click's page change time to happen before the
        // lookups.
        Engine.Frames(2, 1f / 30);
        Assert.NotNull(GameObject.Find("UI Root/Setting(Clone)"));
        Assert.Null(GameObject.Find("UI Root/SingleDaTing(Clone)"));
        Program.Run("click UI Root/Setting(Clone)/Close");
        Engine.Frames(2, 1f / 30);
        Assert.NotNull(GameObject.Find("UI Root/SingleDaTing(Clone)"));
        Assert.Null(GameObject.Find("UI Root/Setting(Clone)"));
    }

    [Fact]
    public void NoticeYesRunsTheCallbackAndNoDropsIt()
    {
        Boot(NewDataDir());
        int ran = 0;
        // With two_button the window offers Yes and No; the callback counts its runs in ran, so
        // the later asserts can tell which button ran it.
        NoticeWindowsController.Instance.ShowNotice("删除?", () => ran++, WindowsType.two_button);
        Engine.Frames(20, 1f / 30);
        Assert.Equal("删除?", GameObject.Find("UI Root/NoticeWindows(Clone)/Label").GetComponent<UILabel>().text);
        Program.Run("click UI Root/NoticeWindows(Clone)/YesButton");
        Engine.Frames(30, 1f / 30);
        Assert.Equal(1, ran);
        Assert.Null(GameObject.Find("UI Root/NoticeWindows(Clone)"));

        NoticeWindowsController.Instance.ShowNotice("再删除?", () => ran++, WindowsType.two_button);
        Engine.Frames(20, 1f / 30);
        Program.Run("click UI Root/NoticeWindows(Clone)/NoButton");
        Engine.Frames(30, 1f / 30);
        // No closes the second window without running its callback, so ran stays at 1 from the
        // first window's Yes, and both closes leave the controller's window list empty.
        Assert.Equal(1, ran);
        Assert.Null(GameObject.Find("UI Root/NoticeWindows(Clone)"));
        Assert.Empty(NoticeWindowsController.Instance.mNoticeWindowsList);
    }

    [Fact]
    public void MusicTurnedOffInSettingsStaysOffAfterARestart()
    {
        string dir = NewDataDir();
        Boot(dir);
        Program.Run("click UI Root/SingleDaTing(Clone)/SettingButton");
        // Clicking the On button switches music off: the saved value becomes 0 and the Sound/Music
        // object is gone.
        Program.Run("click UI Root/Setting(Clone)/Music/On");
        Assert.Equal(0f, PlayerPrefs.GetFloat("setmusicsave"));
        Assert.Null(GameObject.Find("Sound/Music"));

        // Same folder as the first boot, so the second world starts with the saved music setting
        // and shows the Off button.
        Boot(dir);
        Assert.Null(GameObject.Find("Sound/Music"));
        Program.Run("click UI Root/SingleDaTing(Clone)/SettingButton");
        Assert.NotNull(GameObject.Find("UI Root/Setting(Clone)/Music/Off"));
        Assert.Null(GameObject.Find("UI Root/Setting(Clone)/Music/On"));
    }

    [Fact]
    public void TryConnectGivesUpAfterThreeSecondsOnTheTimeOutPage()
    {
        Boot(NewDataDir());
        // Spawned only when Instance is null, so a controller that already exists is used instead
        // of adding a second one.
        if (MainPlayerController.Instance == null) Engine.Spawn("Player").AddComponent<MainPlayerController>(); // the runner's, read here
        UIMgr.Instance.ShowUI(UIMgr.UIType.TryConnect);
        Engine.Frames(2, 1f / 30);
        Assert.StartsWith("正在尝试连接", GameObject.Find("UI Root/TryConnect(Clone)").GetComponent<UILabel>().text);
        // 90 frames at 1/30 s each is 3 s; after them the TryConnect page is gone and the
        // single-mode time-out page with Retry shows, without Pause.
        Engine.Frames(90, 1f / 30);
        Assert.Null(GameObject.Find("UI Root/TryConnect(Clone)"));
        Assert.NotNull(GameObject.Find("UI Root/SingleModel(Clone)/TimeOutWithSingleModel/Retry"));
        Assert.Null(GameObject.Find("UI Root/SingleModel(Clone)/Pause"));
    }

    [Fact]
    public void AFourthTipPushesOutTheOldest()
    {
        Boot(NewDataDir());
        // Four tips shown in one frame; after a frame the current list holds 3, and 90 more frames
        // (3 s) empty it.
        for (int i = 1; i <= 4; i++) NoticeWindowsController.Instance.ShowTips("tip" + i);
        Engine.Frames(1, 1f / 30);
        Assert.Equal(3, NoticeWindowsController.Instance.mCurrentTipsList.Count);
        Engine.Frames(90, 1f / 30);
        Assert.Empty(NoticeWindowsController.Instance.mCurrentTipsList);
        Assert.Null(GameObject.Find("UI Root/Tips(Clone)"));
    }

    [Fact]
    public void AnOnlineWaitPastNineSecondsTellsOfTheNetworkUntilItsPageIsHidden()
    {
        Boot(NewDataDir());
        // The online wait only applies outside single mode; the finally below puts single mode
        // back so later tests in this static world start from it.
        GameMessageMgr.Instance.mIsSingleModel = false;
        try
        {
            UIMgr.Instance.ShowNetLoading();
            Engine.Frames(300, 1f / 30);    // 10 s: the countdown is still running
            Assert.DoesNotContain("网络出了点问题", Program.Tree(null));
            // 300 + 30 = 330 frames at 1/30 s, 11 s in all, by which point the network message is
            // in the tree.
            Engine.Frames(30, 1f / 30);
            Assert.Contains("\"网络出了点问题 请点击重试\"", Program.Tree(null));
            UIMgr.Instance.HideNetLoading();
            // 150 frames is 5 s.
            Engine.Frames(150, 1f / 30);    // the tips shown go away, no new one comes
            Assert.DoesNotContain("网络出了点问题", Program.Tree(null));
        }
        finally { GameMessageMgr.Instance.mIsSingleModel = true; }
    }

    [Fact]
    public void ChangeSettingWritesSettingJsonThatCheckSettingReadsBack()
    {
        string dir = NewDataDir();
        Boot(dir);
        // Boot only sets the folder path, so the folder is created here; the path is then given
        // with a trailing slash.
        Directory.CreateDirectory(dir);
        CreateLogInArchive.Instance.UserfolderPath = dir + "/";
        UIMgr.Instance.CheckSetting(); // first time: creates setting.json with both on
        try
        {
            // Music is saved as off, then set back on in memory only, so the false read after
            // CheckSetting can only come from setting.json.
            GameMessageMgr.Instance.mIsPlayMusic = false;
            GameMessageMgr.Instance.ChangeSetting();
            GameMessageMgr.Instance.mIsPlayMusic = true;
            UIMgr.Instance.CheckSetting();
            Assert.False(GameMessageMgr.Instance.mIsPlayMusic);
            Assert.True(GameMessageMgr.Instance.mIsPlaySoundEffect);
        }
        finally { GameMessageMgr.Instance.mIsPlayMusic = true; }
    }
}
