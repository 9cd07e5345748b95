// The outside libraries' stand-ins driving the game's own scripts: clicks, tween callbacks, grid layout.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LibsTests
{
    const float Dt = 1f / 30f;

    // ---- clicks (UICamera.Notify, as the host delivers them)

    [Fact]
    public void ClickRunsTheScriptsOnClick()
    {
        Engine.Reset();
        var panel = new GameObject("Panel");
        var close = new GameObject("Close");
        close.AddComponent<RemoveSelf>().gameObject = panel;
        UICamera.Notify(close, "OnClick", null);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ClickRunsTheEventListenerBoundInStart()
    {
        Engine.Reset();
        var dialog = new GameObject("ConfirmClear");
        var logic = dialog.AddComponent<ChatConfirmClearLogic>();
        logic._ok = new GameObject("Ok");
        logic._cancel = new GameObject("Cancel");
        logic._confirmClear = dialog;
        Engine.Frame(Dt);                            // Start binds the listeners
        UICamera.Notify(logic._cancel, "OnClick", null);
        Assert.False(dialog.activeSelf);
    }

    [Fact]
    public void ClickRunsTheButtonsOnClickList()
    {
        Engine.Reset();
        var panel = Engine.Spawn("UI/Tests/SettingPanel"); // a blank placeholder: the fields get blank children
        var setting = panel.AddComponent<xinsetting>();
        Engine.Frame(Dt);                            // Start adds its callbacks to btn/upbtn.onClick
        UICamera.Notify(setting.btn.gameObject, "OnClick", null);
        Assert.Equal(544, setting.bg1.height);
        UICamera.Notify(setting.upbtn.gameObject, "OnClick", null);
        Assert.Equal(376, setting.bg1.height);
        Assert.False(setting.lb.activeSelf);
    }

    // ---- tween finish callbacks

    [Fact]
    public void ITweenOnCompleteStartsTheNextTurn()
    {
        Engine.Reset();
        var go = new GameObject("Wheel");
        go.AddComponent<UIRotate>().Rotate = new List<RotateArgs>
        {
            new RotateArgs { angel = 90f, Time = 1f, NextPlyer = FuncStr.Loop_2 },
            new RotateArgs { angel = 180f, Time = 1f, NextPlyer = FuncStr.Loop_1 },
        };
        Engine.Frames(15);                           // 0.5 s into the first turn
        Assert.InRange(go.transform.localEulerAngles.z, 40f, 50f);
        Engine.Frames(30);                           // 1.5 s: the first turn's oncomplete began the second
        Assert.InRange(go.transform.localEulerAngles.z, 130f, 140f);
    }

    // ---- grid layout

    [Fact]
    public void ExpandingAnEntryLowersTheEntriesBelowItAndCollapsingRaisesThem()
    {
        Engine.Reset();
        var grid = new GameObject("Grid").AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 0.5f;
        var rows = new ResizeScroll[3];
        for (int i = 0; i < 3; i++)
        {
            var row = new GameObject("Row" + i);
            row.transform.parent = grid.transform;
            row.AddComponent<UISprite>().height = 147;
            rows[i] = row.AddComponent<ResizeScroll>();
            rows[i].m_grid = grid.gameObject;
            rows[i].Objs = new GameObject[0];
        }
        Engine.Frame(Dt);                            // UIGrid.Start lays the rows out: y 0, -0.5, -1
        rows[1].Resize();
        Assert.Equal(294, rows[1].GetComponent<UISprite>().height);
        Assert.Equal(-0.5f, rows[1].transform.position.y, 3);
        Assert.Equal(-1.3f, rows[2].transform.position.y, 3);
        Assert.Equal(0f, rows[0].transform.position.y, 3);
        rows[1].Resize();
        Assert.Equal(-1f, rows[2].transform.position.y, 3);
    }
}
