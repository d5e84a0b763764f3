// Stand-in for the game engine (not the engine): time, waits, input, saved settings, the
// application, scenes and the other static services that the game's scripts call.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // Counts scaled time, so it stands still while timeScale is 0.
    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class AsyncOperation { public bool isDone { get; internal set; } }

    public struct Touch { public Vector2 position, deltaPosition; }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool down, held;
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Buttons other than 0 always give false here, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static Vector3 mousePosition => pointer;
    }

    // Kept in a text file of "key<TAB>value" lines; the host sets its path, which loads it.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (!File.Exists(file)) return;
                foreach (string[] cells in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(c => c.Length == 2))
                    values[cells[0]] = cells[1];
            }
        }

        public static float GetFloat(string key) => values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static int GetInt(string key) => values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetFloat(string key, float value) => Save(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetInt(string key, int value) => Save(key, value.ToString(CultureInfo.InvariantCulture));

        static void Save(string key, string value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once; Unity writes the values on quit or on
            // PlayerPrefs.Save.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() => Engine.quit = true;
    }

    public static class QualitySettings { public static int vSyncCount = 1; }
    public static class Screen { public static int sleepTimeout = SleepTimeout.SystemSetting; }
    /// <summary>
    /// SystemSetting is internal here, while Unity's SleepTimeout.SystemSetting is public.
    /// </summary>
    public static class SleepTimeout { public const int NeverSleep = -1; internal const int SystemSetting = -2; }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, 0);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, 10);
    }
}
