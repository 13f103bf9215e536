// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float unscaled)
        {
            deltaTime = unscaled * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Restart()
        {
            time = 0f;
            deltaTime = 0f;
            timeSinceLevelLoad = 0f;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// True only for keys passed to Press since the last EndFrame; Unity also counts mouse
        /// buttons.
        /// </summary>
        public static bool anyKeyDown { get { return _down.Count > 0; } }

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }

        internal static void Press(KeyCode key) { _down.Add(key); }

        internal static void EndFrame() { _down.Clear(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; set; } = "";
        /// <summary>
        /// Fixed to Android here, whereas Unity reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get; } = RuntimePlatform.Android;

        static string _dataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Environment.CurrentDirectory, "save");

        /// <summary>The save folder, always there: $GAME_SAVE_DIR, else save/ in the working folder.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(_dataPath); return _dataPath; }
            // Unity's persistentDataPath has no setter; this one can be pointed at any folder, as
            // each test does with its own save folder.
            set { _dataPath = value; }
        }

        /// <summary>
        /// Only prints the link; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with a "log: " prefix, not to the Unity console.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    /// <summary>Kept in persistentDataPath/playerprefs.json, read when first used there and written by Save (on pause and quit).</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store _store;
        static string _path;

        static Store Current
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (path != _path)
                {
                    _path = path;
                    _store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return _store;
            }
        }

        public static int GetInt(string key) { return Current.Ints.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value) { Current.Ints[key] = value; }

        public static string GetString(string key) { return Current.Strings.TryGetValue(key, out string v) ? v : ""; }

        public static void SetString(string key, string value) { Current.Strings[key] = value; }

        public static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Current));
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }

        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
