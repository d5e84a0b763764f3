/*
 * Checks the tools scene's helper scripts as the scene starts them: the map generator, the grid
 * constructor, the waypoint printer and the testing sprite.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tools scene, started as `Play -- 7`.
public class ToolsTests : Driver
{
    /// <summary>
    /// Starts in scene 7 instead of the menu.
    /// </summary>
    public ToolsTests() : base(7) { }

    [Fact]
    public void MapGeneratorLaysBoxesOnePerDelayInRowsAndColumns()
    {
        Transform generator = Find("MapGenerator").transform;
        // Over twelve waits of 0.5 s, the generator adds at most one box each time.
        for (int step = 0, count = generator.childCount; step < 12; step++, count = generator.childCount)
        {
            Run("wait 0.5");
            Assert.InRange(generator.childCount - count, 0, 1);
        }
        Assert.NotEqual(0, generator.childCount);
        foreach (Transform box in Enumerable.Range(0, generator.childCount).Select(generator.GetChild))
        {
            Assert.Equal("1", box.name);
            // Every box lies on a grid of 1.5 from (-8, 4): x = -8 + 1.5 × column and y = 4 - 1.5
            // × row, both whole numbers to three decimals.
            float column = (box.position.x + 8) / 1.5f, row = (4 - box.position.y) / 1.5f;
            Assert.Equal((column, row), (MathF.Round(column), MathF.Round(row)), new Near());
        }
    }

    [Fact]
    public void GridConstructorNamesItsPlotsByColumnAndRow()
    {
        Run("wait 0.02");
        Transform grid = Find("GridConstructor").transform;
        // The grid has four columns and three rows, listed row by row, each plot named x,y and
        // placed at (2 + x, 4 + y).
        var expected = from y in new[] { 0, -1, -2 } from x in Enumerable.Range(0, 4) select ($"{x},{y}", new Vector2(2 + x, 4 + y));
        Assert.Equal(expected, Enumerable.Range(0, grid.childCount).Select(i => (grid.GetChild(i).name, (Vector2)grid.GetChild(i).position)));
    }

    [Fact]
    public void PrintWaypointsPositionsWritesItsChildrenIntoThePlotsData()
    {
        Run("wait 0.02");
        // The three waypoint positions become the selected plot data.
        Assert.Equal(new[] { new Vector2(-6, -2), new Vector2(-4, -2), new Vector2(-2, -3.5f) }, Assets.plots.selectedPlots);
    }

    [Fact]
    public void ClickingTheTestingSpriteSpawnsATowerAndMakesItOpaque()
    {
        // A click on the sprite spawns a tower at that point, makes the sprite opaque and writes
        // to the log.
        Run("click 5 -3");
        Assert.Equal((new Vector3(5, -3, 0), true), (At("Tower"), Find("Tower").activeSelf));
        Assert.Equal(1f, Get<SpriteRenderer>("TestingScript").color.a);
        Assert.Contains("Test tower", Log);
    }
}
