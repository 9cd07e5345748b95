// What the game's jobs rest on in the engine stand-in, seen through the game's own scripts.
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
}
