// Plain stand-in for Unity (not Unity's code): Time, Input, Debug, Application, PlayerPrefs, Physics, Resources,
// Camera, renderers, Material, Sprite, Collider.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float t, dt, udt, scale = 1f;
        public static float time => t;
        public static float deltaTime => dt;
        public static float unscaledDeltaTime => udt;
        public static float timeScale { get => scale; set => scale = value; }
    }

    public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift }

    /// <summary>Keys by Unity's names ("a", "escape", "up", "left shift", ...); the host presses and releases them.</summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
        internal static Vector3 mouse;
        internal static float scroll;

        internal static string Name(KeyCode k) => k switch
        {
            KeyCode.UpArrow => "up", KeyCode.DownArrow => "down", KeyCode.LeftArrow => "left", KeyCode.RightArrow => "right",
            KeyCode.LeftShift => "left shift", KeyCode.RightShift => "right shift", _ => "escape",
        };
        /// <summary>
        /// A name that is not a KeyCode is only trimmed and lowercased, so an unknown key name
        /// reads as never pressed. Unity throws an ArgumentException for an unknown key name.
        /// </summary>
        internal static string Name(string s) =>
            Enum.TryParse(s.Replace(" ", ""), true, out KeyCode k) && !int.TryParse(s, out _) ? Name(k) : s.Trim().ToLowerInvariant();

        public static bool GetKey(string name) => held.Contains(Name(name));
        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        public static bool GetKeyDown(string name) => down.Contains(Name(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(Name(key));
        public static bool GetKeyUp(string name) => up.Contains(Name(name));
        public static bool GetKeyUp(KeyCode key) => up.Contains(Name(key));
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && mHeld[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && mDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && mUp[button];
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Every axis other than the scroll wheel reads 0 here, including axes such as Horizontal
        /// that Unity defines by default. Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0f;

        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); scroll = 0;
            Array.Clear(mDown, 0, 3); Array.Clear(mUp, 0, 3);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log?.Invoke(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.log?.Invoke("Error: " + (message?.ToString() ?? "Null"));
    }

    public static class Application
    {
        internal static string assetsPath;
        internal static bool quit;
        internal static event Action quitting;
        public static string streamingAssetsPath => assetsPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void Quit() { quit = true; quitting?.Invoke(); }
    }

    public static class Physics
    {
        public static bool autoSyncTransforms { get; set; }
    }

    /// <summary>Integer prefs kept in a text file ("key=value" lines) so they last between runs.</summary>
    public static class PlayerPrefs
    {
        internal static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (file != null && File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                }
            return values;
        }
        internal static void Forget() => values = null;

        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// The whole file is rewritten on every call, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            if (file == null) return;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    /// <summary>A registry the host fills by path. An unknown sprite path gives a blank sprite named after the path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static Object Load(string path) => registry.TryGetValue(path, out var o) && o != null ? o : null;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                foreach (var c in go.comps) if (!c.destroyed && systemTypeInstance.IsInstanceOfType(c)) return c;
            if (o != null) return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            if (systemTypeInstance != typeof(Sprite)) return null;
            var blank = new Sprite { name = path };
            registry[path] = blank;
            return blank;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }

    /// <summary>Screen point = world point on x and y; a screen z is the distance in front of the camera, as in Unity.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Engine.components)
                    if (c is Camera cam && !cam.destroyed && cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.IsLive)
                    {
                        // Unity's Camera.main returns only an enabled camera tagged MainCamera.
                        // This one also accepts the name "Main Camera" and otherwise falls back to
                        // the first enabled, active, live camera in creation order.
                        if (cam.tag == "MainCamera" || cam.name == "Main Camera") return cam;
                        first ??= cam;
                    }
                return first;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z + position.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(position.x, position.y, position.z - transform.position.z);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Material() { }
        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool ownsMaterial;
        /// <summary>The material this renderer shares (a white one if none was given).</summary>
        public Material sharedMaterial => shared ??= new Material();
        /// <summary>This renderer's own copy of the material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial) { shared = new Material(sharedMaterial); ownsMaterial = true; }
                return shared;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
    }

    /// <summary>An axis-aligned box around the transform: center and size scaled by the object's scale.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal Vector3 WorldCenter => transform.position + Vector3.Mul(center, transform.lossyScale);
        internal Vector3 HalfSize
        {
            get { Vector3 s = Vector3.Mul(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
        }
        internal bool Usable => !destroyed && gameObject.activeInHierarchy && gameObject.IsLive;
    }
}
