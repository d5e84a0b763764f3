// The start: makes the assets, registers a builder for each scene, loads the first scene (0, or the
// index given), runs its first frame and then the commands read from standard input. PlayerPrefs
// live in PlayerPrefs.txt in the working directory.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.path = "PlayerPrefs.txt";
        // An optional first argument picks the starting scene; int.Parse throws on anything but an
        // integer.
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// Reset comes first, so the assets Make creates are never woken. Load then builds the chosen
    /// scene, and one frame runs its Start methods before any command.
    /// </summary>
    public static void Start(int scene)
    {
        Engine.Reset();
        Assets.Make();
        Engine.AddScene(0, MenuScene.Build);
        // Maps 1 to 6 share one builder, which reads the map from Engine.scene.
        for (int map = 1; map <= 6; map++) Engine.AddScene(map, GameScene.Build);
        Engine.AddScene(7, ToolsScene.Build);
        Engine.Load(scene);
        Engine.Frame();
    }

    // One command: press PATH, slide PATH VALUE, click X Y, drag X1 Y1 X2 Y2, pinch FROM TO,
    // wait SECONDS, tree [PATH], show PATH or quit.
    public static void Run(string line)
    {
        // Splits off the command at the first space; the rest is a path or numbers.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // A word that isn't a number becomes NaN. Number turns NaN or a missing value into a
        // FormatException, which is caught below and printed as a usage message.
        float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        try
        {
            GameObject target;
            switch (words[0])
            {
                case "": break;
                case "press":
                    if ((target = Find(rest)) != null && !Engine.Press(target.GetComponent<Button>())) Console.WriteLine($"not an active button: {rest}");
                    break;
                case "slide":
                    // The value is the last word and the path is everything before it, so "slide
                    // Canvas/Sound/Music 50" sets that slider to 50.
                    int cut = rest.LastIndexOf(' ');
                    Slider slider = cut < 0 ? null : Find(rest.Substring(0, cut))?.GetComponent<Slider>();
                    // With no space in rest, the check stops at slider == null, before n.Last()
                    // could run on an empty array.
                    if (slider == null || float.IsNaN(n.Last())) Console.WriteLine("usage: slide PATH VALUE (a slider)");
                    else Engine.Slide(slider, n.Last());
                    break;
                case "click": Engine.Click(Number(n, 0), Number(n, 1)); break;
                case "drag": Engine.Drag(Number(n, 0), Number(n, 1), Number(n, 2), Number(n, 3)); break;
                case "pinch": Engine.Pinch(Number(n, 0), Number(n, 1)); break;
                case "wait": Engine.Run(Number(n, 0)); break;
                case "tree":
                    if (rest == "") Console.Write(Engine.List());
                    else if ((target = Find(rest)) != null) Console.Write(Engine.List(target));
                    break;
                case "show":
                    // A data asset is shown only when no scene object has that path.
                    ScriptableObject data = new ScriptableObject[] { Assets.waypoints, Assets.plots, Assets.tileMaps, Assets.sounds }.FirstOrDefault(a => a.name == rest);
                    if (Engine.Find(rest) == null && data != null) Console.Write(Engine.Show(data));
                    else if ((target = Find(rest)) != null) Console.Write(Engine.Show(target));
                    break;
                case "quit": Engine.quit = true; break;
                default: Console.WriteLine($"unknown command: {words[0]}"); break;
            }
        }
        catch (FormatException) { Console.WriteLine($"{words[0]} needs numbers: {line}"); }
    }

    static float Number(float[] numbers, int index) =>
        index < numbers.Length && !float.IsNaN(numbers[index]) ? numbers[index] : throw new FormatException();

    /// <summary>
    /// Returns null after printing a message, so each caller just skips the command.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject found = Engine.Find(path);
        if (found == null) Console.WriteLine($"no object at {path}");
        return found;
    }
}
