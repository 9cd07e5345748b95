// What the game's jobs rest on in the engine stand-in, seen through the game's own scripts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
    const float Dt = 1f / 30f;

    // ---- lifecycle and coroutines

    [Fact]
    public void CompanyLogoWaitsHalfASecondThenLoadsTheMainScene()
    {
        Engine.Reset();
        Engine.RegisterScene(0, "Logo", () => Engine.Spawn("Logo").AddComponent<CompanyLogo>());
        Engine.RegisterScene(1, "Main", () => new GameObject("UI Root"));
        Engine.LoadScene(0);
        var logo = UnityEngine.Object.FindObjectOfType<CompanyLogo>();
        Assert.True(logo._logoSprite.activeSelf);    // OnEnable hid it, the coroutine's first step shows it
        Engine.Frames(12);                           // 0.4 s
        Assert.Equal(0, Engine.CurrentScene);
        Engine.Frames(9);                            // 0.7 s
        Assert.Equal(1, Engine.CurrentScene);
        Assert.True(logo == null);                   // the logo scene is dropped
        Assert.NotNull(GameObject.Find("UI Root"));
    }

    [Fact]
    public void ItemRotationDrawsItsSpeedInStartBeforeTheFirstUpdate()
    {
        Engine.Reset();
        var item = new GameObject("Item");
        item.AddComponent<ItemRoate>();
        Engine.Frame(Dt);
        float y = item.transform.localEulerAngles.y;
        Assert.InRange(y, 4.99f, 7.01f);             // Random.Range(5, 8): turned by 5..7 on the first frame
        item.SetActive(false);
        Engine.Frames(3);
        Assert.Equal(y, item.transform.localEulerAngles.y); // no Update while inactive
    }

    // ---- Destroy and null

    [Fact]
    public void ExtendedEffectIsDestroyedAfterItsNewTimeAndThenReadsNull()
    {
        Engine.Reset();
        var mgr = new GameObject("EffectMgr").AddComponent<EffectMgr>();
        var fx = new GameObject("Effect_citie(Clone)");
        fx.AddComponent<DestroyEffect>().time = 1f;
        Engine.Frame(Dt);                            // Starts: count 0, the effect's 1 s timer runs
        mgr.AddEffect(fx);
        mgr.effectCount++;
        Engine.Frames(14);                           // 0.5 s
        mgr.SetEffectTime("Effect_citie", 2f);       // as BuffProcessor lengthens the magnet
        Engine.Frames(30);                           // 1.5 s: past the first timer
        Assert.True(fx != null);
        Engine.Frames(45);                           // 3 s: past 0.5 + 2 s
        Assert.True(fx == null);
        Assert.False((bool)fx);
        Assert.Equal(0, mgr.effectCount);            // DestroyEffect.OnDestroy counted it out
    }

    [Fact]
    public void ARepeatedEffectDestroysTheRunningOneAtTheEndOfTheFrame()
    {
        Engine.Reset();
        var mgr = new GameObject("EffectMgr").AddComponent<EffectMgr>();
        var fx = new GameObject("Effect_jiasu(Clone)");
        mgr.AddEffect(fx);
        mgr.IshaveEffect("Effect_jiasu(Clone)");     // as PetSkillManager does before a new one
        Assert.True(fx != null);
        Engine.Frame(Dt);
        Assert.True(fx == null);
    }

    // ---- Find paths, views and placeholders

    [Fact]
    public void InviteRowFillsTheChildrenItFoundByPathInAPlaceholderView()
    {
        Engine.Reset();
        var row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Tests/InviteRow"));
        row.AddComponent<SetInviteInfo>().ShowInviteInfo(7, "Ann", 12345, false, 3, 2, 1);
        var t = row.transform;
        Assert.Equal("Ann", t.Find("NameLabel").GetComponent<UILabel>().text);
        Assert.Equal("12,345", t.Find("ScoreLable").GetComponent<UILabel>().text);
        Assert.Equal("Toux_da_02", t.Find("Head").Find("HeadId").GetComponent<UISprite>().spriteName);
        Assert.True(t.Find("VIP/vip1").gameObject.activeSelf);
        Assert.False(t.Find("VIP/vip2").gameObject.activeSelf);
        Assert.False(t.Find("Online").gameObject.activeSelf);
        Assert.True(t.Find("m_button").GetComponent<UIButton>().enabled); // unset public field: a blank child
    }

    // ---- Resources text

    [Fact]
    public void RouteTableIsReadFromTheRouteTextFile()
    {
        Engine.Reset();
        var type = typeof(MyNet.SocketClient).Assembly.GetType("ConchScript.TransferProtocol");
        object tp = Activator.CreateInstance(type);  // a fresh one, not the shared Instance
        var codes = (Dictionary<string, int>)type.GetField("cmdTables").GetValue(tp);
        int code = codes["connector.main.enter"];
        Assert.Equal("connector.main.enter", type.GetMethod("DecodeCmd").Invoke(tp, new object[] { code }));
    }

    // ---- PlayerPrefs

    [Fact]
    public void CoinsAndBestScoreAreReadBackAfterARestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        string old = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Engine.Reset();
        MM_DATA.SetCoinData(5);
        MM_DATA.SetScoreData(300);
        Engine.Reset();                              // a new start reads the stored file
        MM_DATA.SetScoreData(200);                   // only a better score is kept
        Assert.Equal(5, MM_DATA.GetCoinData());
        Assert.Equal(300, MM_DATA.GetScoreData());
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", old);
        Directory.Delete(dir, true);
    }
}
