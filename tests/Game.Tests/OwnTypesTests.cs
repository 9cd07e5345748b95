/*
 * Builds a small running world: a UI root with the main screen, a sound manager, the item timer
 * grid, an inactive player with its controller and collider, and a BuffProcessor wired to that
 * player. Runner resets the engine on every call, so each mode in a loop gets a fresh world. The
 * tests hand buffs to the processor or swipe the touch controller, step 1/30 s frames, and read
 * the controller's flags, speed and timer maps.
 */
using UnityEngine;
using Xunit;

// The game's own enums where the code branches on their numbers: GAMETYPE's "< 2", BuffType's flags,
// DirectionInput's lock bits.
public class OwnTypesTests
{
    // a running player with its buff processor and the item timers of the main screen
    static BuffProcessor Runner(GAMETYPE mode)
    {
        Engine.Reset();
        new GameObject("UI Root").AddComponent<UIMgr>();
        var sound = new GameObject("Sound").AddComponent<SoundManager>();
        // C1 and bgmSound share one AudioSource.
        sound.C1 = sound.bgmSound = sound.gameObject.AddComponent<AudioSource>();
        // One frame runs the new components before the main UI is shown.
        Engine.Frame(1f / 30f);
        UIMgr.Instance.ShowUI(UIMgr.UIType.Main_UI);
        var timers = new GameObject("ItemTime");
        timers.AddComponent<UIGrid>();
        timers.AddComponent<MainItemTime>();

        var player = new GameObject("Player");
        player.SetActive(false);
        var mpc = player.AddComponent<MainPlayerController>();
        new GameObject("Body").AddComponent<CapsuleCollider>().transform.parent = player.transform;
        // Instance is assigned directly, while the player object is still inactive.
        MainPlayerController.Instance = mpc;
        mpc.m_GameType = mode;
        var bp = new GameObject("Buffs").AddComponent<BuffProcessor>();
        bp.mainPlayerController = mpc;
        return bp;
    }

    [Fact]
    public void OnlyThePveModesShowTheInvincibleTimer()
    {
        Engine.Reset();
        // Invincibility sets wudi in all four modes; the timer appears only in the two modes
        // paired with true.
        foreach (var (mode, shown) in new[] { (GAMETYPE.NORMAL, true), (GAMETYPE.AICHALLENGE, true), (GAMETYPE.SPEED_MODE, false), (GAMETYPE.ITEM_MODE, false) })
        {
            var bp = Runner(mode);
            bp.ProcessBuff(new Buff(BuffType.Invincible, 3));
            Engine.Frame(1f / 30f);
            Assert.True(bp.mainPlayerController.wudi);
            Assert.Equal(shown, MainItemTime.Instance.mItemMap.ContainsKey(MainItemTime.Item.invincible));
        }
    }

    // the items past the pet skills' icons (the double jump, the revert, the angel wing) take theirs from the buff icons
    [Fact]
    public void TheDoubleJumpShowsItsTimerAndAllowsTheSecondJumpUntilItEnds()
    {
        var bp = Runner(GAMETYPE.NORMAL);
        bp.ProcessBuff(new Buff(BuffType.DoubleJump, 2));
        Engine.Frame(1f / 30f);
        Assert.Equal("Xians_icon_08", MainItemTime.Instance.mWidgetMap[MainItemTime.Item.Jump].mIcon.GetComponent<UISprite>().spriteName);
        Assert.False(bp.mainPlayerController.IsMainPlayerLimitAction(MainPlayerLimitActionStatus.DOUBLE_JUMP));
        // 90 frames at 1/30 s is 3 s, past the buff's 2, so the second jump is locked again.
        Engine.Frames(90);
        Assert.True(bp.mainPlayerController.IsMainPlayerLimitAction(MainPlayerLimitActionStatus.DOUBLE_JUMP));
    }

    [Fact]
    public void EachFlagOfABuffStartsItsEffectAndEndsWithIt()
    {
        Engine.Reset();
        var bp = Runner(GAMETYPE.SPEED_MODE);
        var mpc = bp.mainPlayerController;
        // Both flags in one buff with factor 1.5: both effects start together, and after 3 s of
        // frames both have ended.
        bp.ProcessBuff(new Buff(BuffType.Invincible | BuffType.SpeedUp, 2, 1.5f));
        Engine.Frame(1f / 30f);
        Assert.True(mpc.wudi);
        Assert.Equal(1.5f, mpc.speedRatio);
        Engine.Frames(90);
        Assert.False(mpc.wudi);
        Assert.Equal(1f, mpc.speedRatio);
    }

    /// <summary>
    /// Mouse down at (300,500), move 200 px along dir, then up, with a frame after each step;
    /// (-1,0) ends at (100,500).
    /// </summary>
    static void Swipe(Vector2 dir)
    {
        var start = new Vector2(300, 500);
        Engine.MouseDown(start);
        Engine.Frame(1f / 30f);
        Engine.MouseMove(start + dir * 200f);
        Engine.Frame(1f / 30f);
        Engine.MouseUp();
        Engine.Frame(1f / 30f);
    }

    [Fact]
    public void LockedDirectionsAreDroppedFromTheTouchInput()
    {
        Engine.Reset();
        var touch = new GameObject("Touch").AddComponent<TouchController>();
        Engine.Frame(1f / 30f);

        touch.SetDirectionLock(DirectionInput.Left);
        Swipe(new Vector2(-1, 0));
        // The locked left swipe adds nothing; the right swipe still does.
        Assert.Empty(touch.results);
        Swipe(new Vector2(1, 0));
        Assert.Equal(new[] { DirectionInput.Right }, touch.results.ToArray());

        touch.results.Clear();
        int called = 0;
        // Only Up passes: the right and the (0,-1) swipes are dropped, and the callback runs once
        // on the first Up.
        touch.OnlyThisUnlock(DirectionInput.Up, () => called++);
        Swipe(new Vector2(1, 0));
        Swipe(new Vector2(0, -1));
        Assert.Empty(touch.results);
        // Ends at (340,700), mostly along y, so it reads as Up.
        Swipe(new Vector2(0.2f, 1));
        Assert.Equal(new[] { DirectionInput.Up }, touch.results.ToArray());
        Assert.Equal(1, called);

        touch.ClearDirectionLock();
        Swipe(new Vector2(-1, 0));
        // results was not cleared after Up, so Up stays at index 0 and the now-unlocked Left lands
        // at index 1.
        Assert.Equal(DirectionInput.Left, touch.results.ToArray()[1]);
    }
}
