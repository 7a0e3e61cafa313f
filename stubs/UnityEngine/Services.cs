// Stand-in for the Unity engine's services (not the engine): Time, Input, Screen, Debug,
// Application, PlayerPrefs, Resources, SceneManager. Input, Resources and scenes are fed by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        public const float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Every frame here lasts exactly one fixed step, so deltaTime is 0.02 s times timeScale
        /// (0.01 at timeScale 0.5), whereas Unity's varies with the frame rate.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        internal static void Reset() { timeScale = 1f; time = 0f; }
    }

    public enum KeyCode { Space, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly Dictionary<string, int> down = new Dictionary<string, int>();
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void Reset() { down.Clear(); held.Clear(); pressed.Clear(); axes.Clear(); keys.Clear(); }

        /// <summary>Host: the button goes down for the next frame only.</summary>
        public static void Press(string button) { Hold(button); pressed.Add(button); }
        /// <summary>Host: the button goes down in the next frame and stays held.</summary>
        public static void Hold(string button) { if (held.Add(button)) down[button] = Engine.frame + 1; }
        public static void Release(string button) { held.Remove(button); pressed.Remove(button); }
        public static void SetAxis(string axis, float value) => axes[axis] = value;
        public static void SetKey(KeyCode key, bool isDown) { if (isDown) keys.Add(key); else keys.Remove(key); }

        internal static void EndFrame()
        {
            foreach (string b in pressed.ToList()) if (down[b] <= Engine.frame) Release(b);
        }

        /// <summary>
        /// A button the host never pressed or held gives false, whereas Unity throws for a button
        /// name not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string name) => held.Contains(name) && down[name] <= Engine.frame;
        public static bool GetButtonDown(string name) => held.Contains(name) && down[name] == Engine.frame;
        /// <summary>
        /// Returns the value set by the host at once, with no smoothing, and 0 for an unknown axis,
        /// whereas Unity eases keyboard axes toward their target and throws for an axis not set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the size of the actual window or display.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine("Log: " + message);
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Set once Quit is called; the host ends its run.</summary>
        public static bool QuitRequested { get; private set; }
        internal static void Reset() => QuitRequested = false;
        /// <summary>Prints the address; nothing is fetched.</summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("Open URL: " + url);
        public static void Quit() { QuitRequested = true; Engine.Out.WriteLine("Quit"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Reset() { values = new Dictionary<string, object>(); file = null; }

        /// <summary>Host: keep the prefs in this plain text file (read now, written on each change).</summary>
        public static void UseFile(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        /// <summary>All keys and values (the host's "prefs").</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key, StringComparer.Ordinal);

        static void Set(string key, object v)
        {
            values[key] = v;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); if (file != null) File.WriteAllText(file, ""); }
    }

    public static class Resources
    {
        static Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        internal static void Reset() => assets = new Dictionary<string, List<Object>>();

        /// <summary>Host: serve these assets under the path.</summary>
        public static void Register(string path, params Object[] items)
        {
            if (!assets.TryGetValue(path, out List<Object> list)) assets[path] = list = new List<Object>();
            list.AddRange(items);
        }

        public static Object Load(string path) => assets.TryGetValue(path, out List<Object> l) ? l.FirstOrDefault() : null;
        public static T Load<T>(string path) where T : Object => LoadAll<T>(path).FirstOrDefault();
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.TryGetValue(path, out List<Object> l) ? l.Select(o => o as T ?? (o as GameObject)?.GetComponent<T>()).Where(o => o != null).ToArray() : new T[0];
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string active = "";
        internal static void Reset() { scenes = new Dictionary<string, Action>(); active = ""; }

        /// <summary>Host: a scene is built by this code when loaded.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Loads now: unloads every object that is not kept, builds the scene.</summary>
        public static void LoadScene(string name)
        {
            // The old scene is unloaded and the new one built during this call, whereas Unity's
            // LoadScene completes only in the next frame.
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            Engine.LoadNow(name, build);
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return null; }
            var op = new AsyncOperation(name);
            Engine.loads.Add(op);
            Engine.Out.WriteLine("Loading scene: " + name);
            return op;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        readonly string scene;
        int step;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        internal AsyncOperation(string scene) { this.scene = scene; }

        /// <summary>Progress rises 0.3 a frame to 0.9; the frame after, the scene is swapped.</summary>
        internal void Advance()
        {
            if (isDone) return;
            if (++step < 4) { progress = 0.3f * step; return; }
            SceneManagement.SceneManager.LoadScene(scene);
            progress = 1f;
            isDone = true;
        }
    }
}

namespace UnityEngine.PlayerLoop
{
    /// <summary>Only so the namespace exists; the scripts use nothing from it.</summary>
    public struct Initialization { }
}
