using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as Play does, with saved settings of its own, and types commands into it.
public abstract class Driver : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected Driver(int scene = 0)
    {
        Console.SetOut(output);
        Restart(scene);
    }

    // A second start of the program, which keeps the saved settings.
    protected void Restart(int scene = 0)
    {
        PlayerPrefs.path = prefs;
        Program.Start(scene);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    protected string Log => output.ToString();
    protected static GameObject Find(string path) => Engine.Find(path);
    protected static T Get<T>(string path) => Engine.Find(path).GetComponent<T>();
    protected static string Text(string path) => Get<TextMeshProUGUI>(path).text;
    protected static Vector3 At(string path) => Engine.Find(path).transform.position;

    protected static T Field<T>(object target, string name)
    {
        for (Type t = target.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(target);
        }
    }

    // Runs single frames until the condition holds; false if it never does within the time.
    protected bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++, Engine.Frame()) if (condition()) return true;
        return condition();
    }

    // The menu's way into a level, until the wave panel has gone.
    protected void Enter(string map = "Forest", int level = 1) =>
        Run("press Canvas/Main/Play", "press Canvas/Maps/" + map, "press Canvas/Levels/Buttons/" + level, "press Canvas/Display/Start", "wait 3.6");

    // A click on a plot and a press on a tower button, then the 0.5 s close.
    protected void BuildOn(float x, float y, string tower) => Run($"click {x} {y}", "press Canvas/Building/" + tower, "wait 0.6");

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}

// Floats compared to three decimals.
public class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
{
    public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 1e-3 && System.Math.Abs(a.Item2 - b.Item2) < 1e-3;
    public int GetHashCode((float, float) a) => 0;
}
