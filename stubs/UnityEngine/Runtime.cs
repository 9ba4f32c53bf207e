// Stand-in for the engine's runtime services: Time driven by the host's frames, keyboard Input
// set by the host, Application (scene loading), Debug printing, PlayerPrefs kept in memory and
// saved to a file, Resources (text files, host-built prefabs, blank placeholders) and layers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, realtimeNow;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        internal static void Reset() { now = 0; realtimeNow = 0; deltaTime = 0; timeScale = 1; }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool press)> next = new List<(KeyCode, bool)>();
        static readonly List<(KeyCode key, bool press)> later = new List<(KeyCode, bool)>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// An unknown name gives KeyCode.None and so returns false here, while Unity throws for a
        /// key name it does not know. Names are matched case-insensitively against this enum.
        /// </summary>
        public static bool GetKeyDown(string key) { return down.Contains(Parse(key)); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static KeyCode Parse(string key)
        {
            return Enum.TryParse(key, true, out KeyCode k) ? k : KeyCode.None;
        }

        /// <summary>The host's key: down or up from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed) { next.Add((key, pressed)); }
        /// <summary>Down for one frame, up the frame after.</summary>
        public static void Press(KeyCode key) { next.Add((key, true)); later.Add((key, false)); }

        internal static void BeginFrame()
        {
            foreach (var (key, press) in next)
            {
                if (press && held.Add(key)) down.Add(key);
                if (!press && held.Remove(key)) up.Add(key);
            }
            next.Clear();
            next.AddRange(later);
            later.Clear();
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); next.Clear(); later.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Only logs the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Debug
    {
        /// <summary>Where logged lines go; the console unless the host sets another.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.Errors.Add(text);
            Output("ERROR: " + text);
        }
        /// <summary>
        /// Draws nothing, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        /// <summary>Keeps the prefs in this file from now on, loading what it holds; null keeps them in memory only.</summary>
        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else if (p[1] == "f") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
                else values[p[0]] = p[2];
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.ToList(); } }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(kv =>
                kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly List<Func<string, Func<GameObject>>> rules = new List<Func<string, Func<GameObject>>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The host's prefab for one path.</summary>
        public static void Register(string path, Func<GameObject> build) { builders[path] = build; }
        /// <summary>The host's rule for a family of paths: a builder for the path, or null.</summary>
        public static void RegisterRule(Func<string, Func<GameObject>> rule) { rules.Add(rule); }

        public static Object Load(string path) { return Load(path, null); }

        /// <summary>A text asset from the Resources folder, a host-built prefab, or a blank placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out Object cached) && cached != null && (type == null || type.IsInstanceOfType(cached)))
                return cached;
            Object result = null;
            Func<GameObject> build = builders.TryGetValue(path, out Func<GameObject> b) ? b
                : rules.Select(r => r(path)).FirstOrDefault(f => f != null);
            if (build != null && (type == null || type == typeof(GameObject)))
                result = Engine.Asset(build);
            else if (type == null || type == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            // A path with no builder or file still yields a placeholder object, while Unity
            // returns null for a missing resource.
            if (result == null)
                result = type == typeof(GameObject) ? Engine.Asset(() => new GameObject(Path.GetFileName(path)))
                    : new Object { name = Path.GetFileName(path) };
            loaded[path] = result;
            return result;
        }

        /// <summary>Forgets built prefabs, so the next load builds them afresh.</summary>
        public static void UnloadAll() { loaded.Clear(); }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        /// <summary>The host's table of layer names.</summary>
        public static void Define(int layer, string name) { layers[name] = layer; }
        /// <summary>
        /// The table starts empty, so even built-in names such as "Default" give -1 until the host
        /// defines them, unlike Unity.
        /// </summary>
        public static int NameToLayer(string name) { return layers.TryGetValue(name, out int l) ? l : -1; }
    }
}
