// Stand-in for the Unity engine: time, input and player preferences. The host feeds the input.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1f / 60f;

        public static float timeScale = 1;

        public static float deltaTime { get { return frameTime * timeScale; } }
    }

    public enum KeyCode
    {
        Home,
        Escape,
        Menu
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>
        /// The keys held in this frame and the touches of this frame, set by the host.
        /// </summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    /// <summary>
    /// Kept in memory, and written through to a text file of key=value lines once the host opens one.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string _path;

        /// <summary>
        /// Empties the preferences, then reads them from the file at path, when it is given and exists.
        /// </summary>
        public static void Open(string path)
        {
            values.Clear();
            _path = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (_path != null) File.WriteAllLines(_path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
