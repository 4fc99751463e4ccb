// Stand-in for Unity's engine (UnityEngine): Time, Input, Screen, Application, PlayerPrefs and
// Debug, doing the plain work the scripts ask of them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }

        internal static void Advance(float frameLength)
        {
            deltaTime = frameLength * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> down = new HashSet<string>();
        static int pads = 2;
        internal static bool clicked;
        public static Vector3 mousePosition { get; private set; }

        internal static void Reset() { axes.Clear(); down.Clear(); pads = 2; clicked = false; mousePosition = Vector3.zero; }
        internal static void EndFrame() { down.Clear(); clicked = false; }

        /// <summary>
        /// An axis the host never set gives 0 here, while Unity raises an error for an axis missing
        /// from its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // A button pressed by the host is held for that one frame.
        public static bool GetButton(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }

        /// <summary>
        /// The names are built from the count the host sets, not read from devices as in Unity.
        /// </summary>
        public static string[] GetJoystickNames()
        {
            var names = new string[pads];
            for (int i = 0; i < pads; i++) names[i] = "Controller " + (i + 1);
            return names;
        }

        // (host) Input as a player gives it.
        public static void HostPress(string buttonName) { down.Add(buttonName); }
        public static void HostSetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void HostSetPads(int count) { pads = count; }
        // (host) x and y in GUI coordinates (top-left origin); mousePosition has its origin at
        // the bottom left.
        public static void HostMoveMouse(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0); }
        public static void HostClick() { clicked = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool lockCursor;
        public static bool showCursor = true;
        public static bool fullScreen;
        // (host) The display's modes, lowest to highest.
        public static Resolution[] resolutions;

        internal static void Reset()
        {
            width = 1280;
            height = 720;
            lockCursor = false;
            showCursor = true;
            fullScreen = false;
            resolutions = new[] { Mode(800, 600), Mode(1280, 720), Mode(1920, 1080) };
        }

        static Resolution Mode(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

        /// <summary>
        /// The new size takes effect at once here, while Unity applies a resolution change when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        static Screen() { Reset(); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static int levelCount { get { return Host.scenes.Count; } }
        // (host) Set by Quit.
        public static bool isQuitting { get; private set; }

        internal static void Reset() { loadedLevel = -1; loadedLevelName = null; isQuitting = false; }

        // Loads at the end of the frame.
        public static void LoadLevel(int index) { Host.RequestLevel(index); }

        public static void LoadLevel(string name)
        {
            int index = Host.scenes.FindIndex(s => s.Key == name);
            if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else Host.RequestLevel(index);
        }

        public static void Quit() { isQuitting = true; }
    }

    // Kept in a plain text file, one "key<TAB>type<TAB>value" line each, so settings outlive the
    // program.
    public static class PlayerPrefs
    {
        // (host) Where the file lives.
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> values;

        internal static void Reset() { values = null; }

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
            }
            return values;
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetFloat(string key, float value) { Values()[key] = value; }
        public static void SetInt(string key, int value) { Values()[key] = value; }

        public static float GetFloat(string key)
        {
            object v;
            return Values().TryGetValue(key, out v) && v is float ? (float)v : 0f;
        }

        public static int GetInt(string key)
        {
            object v;
            return Values().TryGetValue(key, out v) && v is int ? (int)v : 0;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values())
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    // One line on the console (standard error) each.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
