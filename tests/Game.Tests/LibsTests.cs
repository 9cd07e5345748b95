// The outside libraries' stand-ins driving the game's own scripts: the game's grid layout.
using UnityEngine;
using Xunit;

public class LibsTests
{
    /// <summary>
    /// One frame at thirty frames a second, the step each Engine.Frame call below advances.
    /// </summary>
    const float Dt = 1f / 30f;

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
            // The collapsed height; after the first Resize the row is asserted at 294, twice this.
            row.AddComponent<UISprite>().height = 147;
            rows[i] = row.AddComponent<ResizeScroll>();
            rows[i].m_grid = grid.gameObject;
            rows[i].Objs = new GameObject[0];
        }
        Engine.Frame(Dt);                            // UIGrid.Start lays the rows out: y 0, -0.5, -1
        rows[1].Resize();
        Assert.Equal(294, rows[1].GetComponent<UISprite>().height);
        Assert.Equal(-0.5f, rows[1].transform.position.y, 3);
        // Row 2 drops from its laid-out -1 to -1.3, a 0.3 shift for row 1's growth of 147, while
        // row 0 above the resized row keeps y 0.
        Assert.Equal(-1.3f, rows[2].transform.position.y, 3);
        Assert.Equal(0f, rows[0].transform.position.y, 3);
        // A second Resize collapses the row again, so row 2 returns to exactly its laid-out -1.
        rows[1].Resize();
        Assert.Equal(-1f, rows[2].transform.position.y, 3);
    }
}
