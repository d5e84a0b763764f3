// The assets, made once and shared by all scenes: the language table, the level data with its
// waypoint and plot prefabs, blank placeholder tile maps and named placeholder clips (no art, no sound).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Build;

/// <summary>
/// Filled by Make, which Program.Start calls after Engine.Reset; the scene builders only read these
/// fields, so every scene load shares the same asset objects until Start runs again.
/// </summary>
public static class Assets
{
    public static TextAsset languages;
    public static WayPointsData waypoints;
    public static PlotsData plots;
    public static TileMapData tileMaps;
    public static SoundManagerData sounds;
    public static RuntimeAnimatorController towerAnimator;

    /// <summary>
    /// Pairs consecutive numbers into points: Points(-8, 2, -2, 2) gives (-8, 2) and (-2, 2). An
    /// odd last number is dropped, since xy.Length / 2 rounds down.
    /// </summary>
    static Vector2[] Points(params float[] xy) => Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray();

    /// <summary>
    /// Three empty prefabs per map, one per level, named for example "Forest 1" to "Forest 3".
    /// </summary>
    static GameObject[] TileMaps(string map) => Enumerable.Range(1, 3).Select(level => Engine.Asset(new GameObject($"{map} {level}"))).ToArray();

    public static void Make()
    {
        languages = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Languages.csv"))) { name = "Languages" };

        // Paths in travel order; the hive stands on the last point.
        waypoints = new WayPointsData
        {
            name = "WayPointsData",
            level1 = Points(-8, 2, -2, 2, -2, -2, 4, -2, 4, 1, 7, 1),
            level2 = Points(-8, -3, 0, -3, 0, 3, 7, 3),
            level3 = Points(-8, 0, -4, 0, -4, 4, 3, 4, 3, -3, 7, -3),
            waypoint = Engine.Asset(new GameObject("Waypoint")).transform,
        };

        // The components go on while the object is still in the scene; Engine.Asset below then
        // drops the object and its Plot script from the frame loop.
        GameObject plot = new GameObject("Plot");
        plot.AddComponent<Plot>();
        plot.AddComponent<BoxCollider2D>();
        plot.AddComponent<SpriteRenderer>();
        plots = new PlotsData
        {
            name = "PlotsData",
            level1 = Points(-5, 3, -3, 0, 0, -1, 1, -3, 5, -1, 6, 2),
            level2 = Points(-6, -4, -4, -2, -1, 0, 1, 0, 3, 4, 4, 2),
            level3 = Points(-5, 1, -3, 2, 0, 3, 2, 0, 4, 0, 5, -2),
            plot = Engine.Asset(plot).transform,
        };

        tileMaps = Set(new TileMapData { name = "TileMapData" }, "Forest_levels", TileMaps("Forest"), "Arctic_levels", TileMaps("Arctic"),
            "Desert_levels", TileMaps("Desert"), "City_levels", TileMaps("City"), "Mountain_levels", TileMaps("Mountain"), "Ocean_levels", TileMaps("Ocean"));

        sounds = new SoundManagerData { name = "SoundManagerData" };
        // Every non-public instance field marked SerializeField gets a blank clip named after the
        // field, so each such field holds a clip rather than null.
        foreach (FieldInfo f in typeof(SoundManagerData).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (f.IsDefined(typeof(SerializeField))) f.SetValue(sounds, new AudioClip { name = f.Name });

        towerAnimator = new RuntimeAnimatorController { name = "Tower" };
    }
}
