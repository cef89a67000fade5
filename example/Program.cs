// The host's part of the game, which the engine and its scene files would do: it builds what the
// two scenes hold, plays the player's mouse and keys from its input and prints what the screen
// would show. The engine itself is the stand-in in stubs/UnityEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Fills the build's scenes and prefabs, loads the title and clicks its button.
    /// </summary>
    public static void Start()
    {
        SceneManager.scenes["Title"] = () => new GameObject("Button").AddComponent<Title>();
        SceneManager.scenes["SampleScene"] = BuildSampleScene;
        foreach (string kind in new[] { "stone", "gus", "ice" })
        {
            var prefab = new GameObject(kind) { tag = "InterstellarMedium" };
            prefab.AddComponent<Rigidbody2D>();
            prefab.AddComponent<Collider2D>();
            Resources.Add(kind, prefab);
        }
        SceneManager.LoadScene("Title");
        GameObject.Find("Button").GetComponent<Title>().OnClick();
    }

    /// <summary>
    /// Each line "X Y [FRAMES] [KEYS]" holds the mouse at that screen pixel for FRAMES frames and
    /// presses the keys among a, s, d in the first; after it, one line of what the screen shows.
    /// At the end, the planet's cell colours.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        int frame = 0;
        for (string line; (line = input.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int x = 0, y = 0, frames = 1;
            if (words.Length < 2 || words.Length > 4 || !int.TryParse(words[0], out x) || !int.TryParse(words[1], out y)
                || words.Length > 2 && !int.TryParse(words[2], out frames))
            {
                output.WriteLine($"skipped, not X Y [FRAMES] [KEYS]: {line}");
                continue;
            }
            Input.mousePosition = new Vector3(x, y, 0);
            for (int i = 0; i < frames; i++, frame++)
            {
                foreach (char key in i == 0 && words.Length > 3 ? words[3].Where("asd".Contains) : "")
                {
                    Input.keysDown.Add(key.ToString());
                }
                PlayerLoop.RunFrame();
            }
            MouseTouch touch = GameObject.Find("Cursor").GetComponent<MouseTouch>();
            GameObject planet = GameObject.Find("Planet");
            Vector3 camera = Camera.main.transform.position;
            IEnumerable<string> texts = new[] { touch.stoneText, touch.gusText, touch.iceText, touch.totalWeight, touch.averageTemp }
                .Select(o => o.GetComponent<Text>().text);
            output.WriteLine($"{frame} | {string.Join(" | ", texts)} | slider {planet.GetComponent<Slider>().value} | scale {planet.transform.localScale.x}"
                + $" | camera {camera.x:F2} {camera.y:F2} | pickups {GameObject.FindGameObjectsWithTag("InterstellarMedium").Length}");
        }
        List<GameObject> cells = GameObject.Find("Planet").GetComponent<Simulation>().gameObjects;
        for (int row = 0; row < 7; row++)
        {
            output.WriteLine(string.Join(" ", cells.Skip(row * 7).Take(7).Select(o => Hex(o.GetComponent<SpriteRenderer>().material.color))));
        }
    }

    private static string Hex(Color color)
    {
        int Byte(float f) => (int)Math.Round(Math.Clamp(f, 0f, 1f) * 255);
        return $"#{Byte(color.r):X2}{Byte(color.g):X2}{Byte(color.b):X2}";
    }

    private static void BuildSampleScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("Pointer").AddComponent<Pointer>();
        new GameObject("Interstellarmedium").AddComponent<Interstellarmedium>();

        var cursor = new GameObject("Cursor");
        MouseTouch touch = cursor.AddComponent<MouseTouch>();
        cursor.AddComponent<Collider2D>();
        cursor.AddComponent<Rigidbody2D>();
        touch.stoneText = TextObject("Stone Text", "[a] stone : 0");
        touch.gusText = TextObject("Gus Text", "[s] gus : 0");
        touch.iceText = TextObject("Ice Text", "[d] ice : 0");
        touch.totalWeight = TextObject("Total Weight Text", "");
        touch.averageTemp = TextObject("Average Temp Text", "");

        var planet = new GameObject("Planet");
        Simulation simulation = planet.AddComponent<Simulation>();
        Collider2D trigger = planet.AddComponent<Collider2D>();
        trigger.isTrigger = true;
        trigger.radius = 5f; // covers the corners of the 7 × 7 cells, laid one unit apart around 0,0
        simulation.slider = planet.AddComponent<Slider>();
        simulation.gameObjects = new List<GameObject>();
        for (int i = 0; i < 49; i++)
        {
            var cell = new GameObject("Cell " + i);
            cell.AddComponent<SpriteRenderer>();
            cell.transform.position = new Vector3(i % 7 - 3, 3 - i / 7, 0);
            simulation.gameObjects.Add(cell);
        }
    }

    private static GameObject TextObject(string name, string text)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<Text>().text = text;
        return gameObject;
    }
}
