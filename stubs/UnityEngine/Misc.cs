// Stand-in for Unity's engine API: Debug (to stderr), Application (paths from Host settings), Screen, PlayerPrefs (a JSON file in
// the persistent folder), SystemInfo, Input (fed by the Host's tap/drag commands), LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + kind + "] " + text);
        }
        public static void Log(object message) { Write("log", message); }
        public static void LogWarning(object message) { Write("warning", message); }
        public static void LogError(object message) { Write("error", message); }
        public static void LogException(Exception e) { Write("exception", e); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public static class Application
    {
        /// <summary>
        /// Fixed to a folder under the system temp path here; Unity picks a per-platform folder
        /// named after the company and product.
        /// </summary>
        internal static string s_Persistent = Path.Combine(Path.GetTempPath(), "unity-persistent");
        internal static string s_Data = AppDomain.CurrentDomain.BaseDirectory;
        internal static string s_Streaming;
        public static string persistentDataPath { get { return s_Persistent; } }
        public static string dataPath { get { return s_Data; } }
        public static string streamingAssetsPath { get { return s_Streaming ?? Path.Combine(s_Data, "StreamingAssets"); } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        /// <summary>
        /// Only raises a flag for Host here; Unity's player shuts the application down.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults with public setters here; in Unity they are read-only and
        /// report the real window size.
        /// </summary>
        public static int width { get; set; } = 1334;
        public static int height { get; set; } = 750;
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // stable per persistent folder, as a device id is per device
                string f = Path.Combine(Application.persistentDataPath, "device_id");
                if (File.Exists(f)) return File.ReadAllText(f).Trim();
                string id = Guid.NewGuid().ToString("N");
                try { Directory.CreateDirectory(Application.persistentDataPath); File.WriteAllText(f, id); } catch (IOException) { }
                return id;
            }
        }
    }

    // A JSON file "prefs.json" in the persistent folder (flat object of strings/numbers), written on each change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    Newtonsoft.Json.Linq.JObject o = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(FilePath));
                    foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> kv in o)
                        s_Values[kv.Key] = kv.Value.Type == Newtonsoft.Json.Linq.JTokenType.Integer ? (object)(int)kv.Value
                            : kv.Value.Type == Newtonsoft.Json.Linq.JTokenType.Float ? (object)(float)kv.Value : (string)kv.Value;
                }
                return s_Values;
            }
        }
        /// <summary>
        /// Every set writes the file at once here; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : def; }
        public static void Save()
        {
            if (s_Values == null) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(s_Values, Newtonsoft.Json.Formatting.Indented));
        }
        internal static void Reset() { s_Values = null; }
    }

    public static class LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        // Layers are named on first use (the project's layer table is not shipped); the same name always gives the same layer.
        public static int NameToLayer(string name)
        {
            int i = s_Names.IndexOf(name);
            if (i >= 0) return i;
            if (s_Names.Count >= 32) return -1;
            s_Names.Add(name);
            return s_Names.Count - 1;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Device stand-in: state set by Host for the frames that follow a tap or drag command.
    public static class Input
    {
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static bool s_Down, s_Held, s_Up;
        internal static float s_Scroll;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        /// <summary>
        /// Only button 0 can read as pressed here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        /// <summary>
        /// Only the scroll axis carries input here; every other axis, such as Unity's Horizontal,
        /// reads 0.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? s_Scroll : 0f; }
    }
}
