using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlanetPieceDataTests
{
    private static Color ColorOf(int stone, int gus, int ice, float temp) => new PlanetPieceData(null, stone, gus, ice, temp).ToColor();

    private static void AssertColor(float r, float g, float b, Color color)
    {
        Assert.Equal(r, color.r, 4);
        Assert.Equal(g, color.g, 4);
        Assert.Equal(b, color.b, 4);
        Assert.Equal(0.95f, color.a, 4);
    }

    [Fact]
    public void ToColorMixesTheChosenShadesByFractionAndBlendsTowardRedByTemperature()
    {
        PlanetPieceData.ColorRandom();
        Color stone = ColorOf(7, 0, 0, 0), gus = ColorOf(0, 7, 0, 0), ice = ColorOf(0, 0, 7, 0);
        Assert.Contains((stone.r, stone.g, stone.b), new[] { (0.3921f, 0.3921f, 0.3921f), (0.6078f, 0.3176f, 0.0745f) });
        Assert.Contains((gus.r, gus.g, gus.b), new[] { (0.5529f, 0.4627f, 0.3372f), (0.8941f, 0.7529f, 0.5372f) });
        Assert.Contains((ice.r, ice.g, ice.b), new[] { (0.7725f, 0.9215f, 0.9333f), (0.2588f, 0.4156f, 0.9803f) });

        // An empty cell mixes equal thirds; 1 : 2 : 1 mixes by those fractions.
        AssertColor((stone.r + gus.r + ice.r) / 3, (stone.g + gus.g + ice.g) / 3, (stone.b + gus.b + ice.b) / 3, ColorOf(0, 0, 0, 0));
        AssertColor((stone.r + 2 * gus.r + ice.r) / 4, (stone.g + 2 * gus.g + ice.g) / 4, (stone.b + 2 * gus.b + ice.b) / 4, ColorOf(10, 20, 10, 0));

        // No blend at or below 0, half at 400, full red at 800 and above.
        AssertColor(stone.r, stone.g, stone.b, ColorOf(7, 0, 0, -100));
        AssertColor((stone.r + 1) / 2, stone.g / 2, stone.b / 2, ColorOf(7, 0, 0, 400));
        AssertColor(1, 0, 0, ColorOf(7, 0, 0, 800));
        AssertColor(1, 0, 0, ColorOf(0, 0, 7, 1200));

        // Every write to temp is held within -273..1500.
        var cell = new PlanetPieceData(null, 0, 0, 0, 5000);
        Assert.Equal(1500, cell.temp);
        cell.temp -= 10000;
        Assert.Equal(-273, cell.temp);
    }
}
