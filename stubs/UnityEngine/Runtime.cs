// Stand-in for Unity's runtime services (not Unity itself): Time, Application, Input fed by the host,
// PlayerPrefs kept in a file the host names, Debug to the console, and Gizmos, which only an editor draws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;

        internal static void Advance(float real)
        {
            realtimeSinceStartup += unscaledDeltaTime = real;
            deltaTime = real * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; timeScale = 1; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName { get; internal set; }
        /// <summary>Set when the game asks to end; the host stops.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>The scene is changed at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void Quit() { quitRequested = true; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>One finger, put down and lifted by the host; a touch begins and ends in one frame each.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Ended; }

        public static void FingerDown()
        {
            touches.Clear();
            touches.Add(new Touch { phase = TouchPhase.Began });
        }

        public static void FingerUp()
        {
            if (touches.Count > 0) touches[0] = new Touch { phase = TouchPhase.Ended };
        }

        internal static void EndFrame()
        {
            if (touches.Count == 0) return;
            if (touches[0].phase == TouchPhase.Ended) touches.Clear();
            else touches[0] = new Touch { phase = TouchPhase.Stationary };
        }

        internal static void Reset() { touches.Clear(); }
    }

    /// <summary>Saved values; missing keys give 0, 0 and "". Each change is written to the file named by path.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Loads the file (if any) that keeps the values between starts.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}
