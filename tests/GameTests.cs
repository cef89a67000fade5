/*
 * Drives the whole game through Program.Start and Program.Run and checks the screen lines it
 * prints. Each line is read back as fields split on " | ": 1 to 3 are the stone, gus and ice
 * texts, 4 and 5 the weight and temperature, 6 the slider, 7 the scale, 8 the camera and 9 the
 * pickup count. Each test gets a fresh scene from the constructor. It then moves the camera, adds
 * pickups from the registered prefabs or writes Simulation's private fields by reflection before
 * it plays more frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as the example starts it: the title's button clicked, then frames played from input lines.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new GameTests for every test, so this setup runs before each one.
    /// </summary>
    public GameTests()
    {
        Console.SetError(TextWriter.Null); // the cells' colour log
        // These collected counts are static, so they are zeroed here to keep one test's pickups
        // from showing in the next.
        Simulation.mouseHavesStone = Simulation.mouseHavesGus = Simulation.mouseHavesIce = 0;
        // Start re-registers the scenes and prefabs and reloads from the title, which gives each
        // test a new camera, cursor and planet.
        Program.Start();
    }

    /// <summary>
    /// The fields of the screen line printed after each input line.
    /// </summary>
    private static string[][] Play(string input)
    {
        var output = new StringWriter();
        Program.Run(new StringReader(input), output);
        // Lines for skipped input and the final rows of cell colours hold no " | ", so only screen
        // lines are kept.
        return output.ToString().Split('\n').Where(line => line.Contains(" | ")).Select(line => line.Split(" | ")).ToArray();
    }

    private static Transform Camera => GameObject.Find("Main Camera").transform;

    private static GameObject[] Pickups() => GameObject.FindGameObjectsWithTag("InterstellarMedium");

    /// <summary>
    /// Measures in the x-y plane only; z is not compared.
    /// </summary>
    private static float Distance(GameObject gameObject, float x, float y) =>
        (float)Math.Sqrt(Math.Pow(gameObject.transform.position.x - x, 2) + Math.Pow(gameObject.transform.position.y - y, 2));

    [Fact]
    public void TheTitleButtonLoadsTheSampleSceneWhoseObjectsStart()
    {
        Assert.Null(GameObject.Find("Button"));
        Assert.NotNull(GameObject.Find("Planet"));
        // The cursor starts over the planet, which draws at the starting weight over 45000.
        string[] line = Play("400 300")[0];
        // 14700 matches 49 cells holding 100 of each of the three kinds, the amounts the totals
        // checks below expect.
        Assert.Equal(($"scale {14700 / 45000f}", "pickups 3"), (line[7], line[9]));
    }

    [Fact]
    public void PointerMapsTheMouseOntoTheWorldAndScrollsTheCameraAtTheEdges()
    {
        // With the camera at 0,0 one pixel is 10/600 of a unit, so 460,240, which lies 60 pixels
        // right of the centre 400,300 and 60 below it, maps to world 1,-1; ScreenToWorldPoint
        // alone would give z -10, but 0 is expected.
        Play("460 240");
        Assert.Equal(1, Pointer.mouseWorldPosition.x, 4);
        Assert.Equal(-1, Pointer.mouseWorldPosition.y, 4);
        Assert.Equal(0, Pointer.mouseWorldPosition.z);

        // Inside the 50-pixel bands the camera moves 0.1 per step, both ways in a corner.
        foreach ((string input, float x, float y) in new[] { ("49 300 10", -1f, 0f), ("50 550 10", -1f, 0f), ("0 0 10", -2f, -1f), ("799 300 10", -1f, -1f), ("750 551 10", -1f, 0f) })
        {
            // Positions add up over the cases, and 10 steps move 1 unit. So 49,300 takes x to -1,
            // 50,550 lies just outside both bands and moves nothing, and 750,551 moves only
            // upward.
            Play(input);
            Assert.Equal(x, Camera.position.x, 3);
            Assert.Equal(y, Camera.position.y, 3);
        }

        Camera.position = new Vector3(-499.95f, 499.95f, -10);
        // Three steps toward the top left from -499.95,499.95 would reach -500.25, but the camera
        // stops at -500,500, and the centred mouse then maps to that point.
        Assert.Equal("camera -500.00 500.00", Play("0 599 3")[0][8]);
        Play("400 300");
        Assert.Equal(-500, Pointer.mouseWorldPosition.x, 4);
        Assert.Equal(500, Pointer.mouseWorldPosition.y, 4);
    }

    [Fact]
    public void ThePickupFieldIsToppedUpTo160AroundTheCameraAndClearedFarFromIt()
    {
        // The first frame shows 3 pickups, and 99 more frames bring the field to 160.
        Assert.Equal(new[] { "pickups 3", "pickups 160" }, Play("400 300\n400 300 99").Select(line => line[9]));
        // Pickups away from the cursor are not pulled, so they stand where they were added.
        Assert.All(Pickups().Where(p => Distance(p, 0, 0) > 9), p =>
        {
            Assert.Equal(Math.Round(p.transform.position.x), p.transform.position.x);
            Assert.Equal(Math.Round(p.transform.position.y), p.transform.position.y);
            Assert.InRange(p.transform.position.x, -60, 59);
            Assert.InRange(p.transform.position.y, -40, 39);
        });

        GameObject[] before = Pickups();
        Camera.position = new Vector3(100, 0, -10);
        Play("400 300");
        GameObject[] after = Pickups();
        // After the camera moves to 100,0, a pickup stays only if it lies within 60 of that point,
        // and the frame adds 3 new ones.
        Assert.All(before, p => Assert.Equal(Distance(p, 100, 0) <= 60, after.Contains(p)));
        Assert.Equal(before.Count(p => Distance(p, 100, 0) <= 60) + 3, after.Length);

        Camera.position = new Vector3(300, 0, -10);
        Assert.Equal("pickups 160", Play("400 300 99")[0][9]);
        // Every pickup then lies between 300 - 60 and 300 + 59.
        Assert.All(Pickups(), p => Assert.InRange(p.transform.position.x, 240, 359));
    }

    /// <summary>
    /// Moves the camera, and the cursor with it, to 300,0, with 170 pickups out of the cursor's reach
    /// there, so that the field adds none.
    /// </summary>
    private static void PlayAwayFromTheField()
    {
        Camera.position = new Vector3(300, 0, -10);
        for (int i = 0; i < 170; i++)
        {
            // 330,30 is about 42 units from the cursor. That is inside the 60 that keeps pickups
            // but far outside the cursor's reach, and 170 is more than the 160 the field tops up
            // to.
            Add("gus", 330, 30);
        }
        Play("400 300 2");
    }

    /// <summary>
    /// Instantiate copies the prefab's tag, so each copy counts among Pickups; its name gains
    /// "(Clone)".
    /// </summary>
    private static GameObject Add(string kind, float x, float y) =>
        GameObject.Instantiate((GameObject)Resources.Load(kind), new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void APickupWithin8OfTheCursorIsPulledToItAndOneFartherIsLeftAlone()
    {
        PlayAwayFromTheField();
        // The stone lies 7 units from the cursor at 300,0 and the ice 8.5, just past the 8 in the
        // test's name.
        GameObject near = Add("stone", 307, 0), far = Add("ice", 300, 8.5f);
        Play("400 300 40");
        Assert.DoesNotContain(near, Pickups());
        Assert.Equal(1, Simulation.mouseHavesStone);
        Assert.Equal(new Vector3(300, 8.5f, 0), far.transform.position);
    }

    [Fact]
    public void TheCursorCollectsWhatItTouchesByTheFirstLetterOfItsName()
    {
        PlayAwayFromTheField();
        // Each object lies 0.5 from the cursor, inside the 1 unit of two 0.5 radii, so all four
        // touch it in the first frame.
        GameObject[] touched = { Add("stone", 300.5f, 0), Add("gus", 300, 0.5f), Add("ice", 299.5f, 0), new GameObject("rock") };
        touched[3].AddComponent<Collider2D>().transform.position = new Vector3(300, -0.5f, 0);
        Assert.Equal(new[] { "[a] stone : 1", "[s] gus : 1", "[d] ice : 1" }, Play("400 300")[0][1..4]);
        Assert.Equal((1, 1, 1), (Simulation.mouseHavesStone, Simulation.mouseHavesGus, Simulation.mouseHavesIce));
        Assert.Empty(Pickups().Intersect(touched));
        // "rock" is removed even though no counter goes up for it.
        Assert.Null(GameObject.Find("rock"));
    }

    private static Simulation Planet => GameObject.Find("Planet").GetComponent<Simulation>();

    /// <summary>
    /// planetDatas and totalWeight are private instance fields of Simulation, so they are reached
    /// by reflection.
    /// </summary>
    private static FieldInfo Field(string name) => typeof(Simulation).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);

    private static List<PlanetPieceData> Cells => (List<PlanetPieceData>)Field("planetDatas").GetValue(Planet);

    private static (int stone, int gus, int ice) Totals()
    {
        List<PlanetPieceData> cells = Cells;
        return (cells.Sum(c => c.stone), cells.Sum(c => c.gus), cells.Sum(c => c.ice));
    }

    [Fact]
    public void EveryFifthFrameTheGridTradesHeatAndMaterialAndShowsTheResult()
    {
        string[][] lines = Play("400 300 4\n400 300");
        Assert.Equal(new[] { "", "" }, lines[0][4..6]);
        // At frame 4 the weight and temperature texts are still empty, and frame 5 fills them.
        Assert.Equal(new[] { "Total weight of the current planet : 14700", "Average temperature : 0", "slider 0", $"scale {14700 / 50000f}" }, lines[1][4..8]);

        Cells[0].stone = 1000;
        Cells[0].temp = 800;
        System.Threading.Thread.Sleep(1000);
        // Raising cell 0 from 100 to 1000 stone adds 900, so the shown weight goes from 14700 to
        // 15600.
        string[] step = Play("400 300 5")[0];
        // The corner cell gives heat and 2 stone to each of its two neighbours, and 2 more to each
        // when they are visited; the exchange keeps the amounts.
        Assert.Equal(800 * 0.85f * 0.92f * 0.85f * 0.92f, Cells[0].temp, 3);
        // 992 is 1000 less 2 × 2 given away twice.
        Assert.Equal(992, Cells[0].stone);
        Assert.True(Cells[1].temp > 0 && Cells[7].temp > 0);
        Assert.Equal((48 * 100 + 1000, 49 * 100, 49 * 100), Totals());
        // Each cell is recoloured at its own visit; the last one visited is changed no more after it.
        Assert.All(Cells, c => Assert.Equal(0.95f, c.gameObject.GetComponent<SpriteRenderer>().material.color.a));
        Assert.Equal(Cells[48].ToColor(), Cells[48].gameObject.GetComponent<SpriteRenderer>().material.color);
        Assert.Equal("Total weight of the current planet : 15600", step[4]);
        Assert.Matches(@"^Average temperature : [1-9]\d*$", step[5]);
        Assert.Matches("^slider [12]$", step[6]);
        Assert.Equal($"scale {15600 / 50000f}", step[7]);
    }

    [Fact]
    public void OverThePlanetAKeyDropsOneCollectedPieceOntoACellAndAwayFromItNone()
    {
        Play("400 300 5");
        Simulation.mouseHavesStone = 1;
        Simulation.mouseHavesIce = 2;
        Array.ForEach(Pickups(), GameObject.Destroy); // none is collected in the frame of the keys
        (int stone, int gus, int ice) = Totals();
        // Gus is 0, so the s press drops nothing, and the ice count falls only from 2 to 1.
        Assert.Equal(new[] { "[a] stone : 0", "[s] gus : 0", "[d] ice : 1" }, Play("400 300 1 asd")[0][1..4]);
        // One stone press adds 127 stone to the cells and one ice press adds 103 ice.
        Assert.Equal((stone + 127, gus, ice + 103), Totals());
        Assert.Equal((0, 0, 1), (Simulation.mouseHavesStone, Simulation.mouseHavesGus, Simulation.mouseHavesIce));

        // A frame with two physics steps drops once per press.
        Simulation.mouseHavesStone = 2;
        Array.ForEach(Pickups(), GameObject.Destroy);
        Input.keysDown.Add("a");
        typeof(Collider2D).Assembly.GetType("UnityEngine.Physics2D").GetMethod("Simulate", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.Equal("[a] stone : 1", Play("400 300 1 a")[0][1]);

        // 740,540 maps to about 5.67,4, some 6.9 from the planet's centre. That is outside the
        // planet's 5-unit trigger plus the cursor's 0.5, and inside neither scroll band.
        Play("740 540 2");
        Array.ForEach(Pickups(), GameObject.Destroy);
        int collected = Simulation.mouseHavesIce;
        Play("740 540 1 d");
        // Away from the planet, d keeps the collected ice and leaves the cells' ice where the
        // first press put it.
        Assert.Equal((collected, ice + 103), (Simulation.mouseHavesIce, Totals().ice));
    }

    [Fact]
    public void OverThePlanetItsScaleIsTheWeightOver45000AndAwayOver50000()
    {
        Play("740 540 5");
        Field("totalWeight").SetValue(Planet, 90000);
        // 90000 over 45000 gives 2 over the planet, and 90000 over 50000 gives 1.8 away from it.
        Assert.Equal(new[] { "scale 2", "scale 1.8" }, Play("400 300 2\n740 540 2").Select(line => line[7]));
    }
}
