// Stand-in for the Unity engine's services: time, application, input, keyboard, preferences, resources, log and chance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public enum KeyCode { Escape }

    public enum iPhoneKeyboardType { Default }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int levelCount { get { return Host.SceneCount; } }

        public static void LoadLevel(string name) { Host.RequestLevel(name); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool anyKey { get { return Host.keyDown != null; } }

        public static bool GetKeyDown(KeyCode key) { return Host.keyDown == key; }
    }

    /// <summary>Stays active with empty text until the host types a line into it.</summary>
    public class iPhoneKeyboard
    {
        public bool active = true;
        public string text = "";

        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure)
        {
            // The keyboard type, autocorrection, multiline and secure arguments are ignored.
            Console.WriteLine("Keyboard open");
            Host.keyboard = new iPhoneKeyboard { text = text };
            return Host.keyboard;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void SetString(string key, string value) { values[key] = value; }

        /// <summary>Host call: reads "key TAB i|s TAB value" lines, if the file is there.</summary>
        public static void Load(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string[] parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
        }

        /// <summary>Host call: writes the preferences in the form that Load reads.</summary>
        public static void Save(string file)
        {
            File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        /// <summary>A registered asset, else a blank placeholder of the asked type named after the path's last part.</summary>
        public static Object Load(string path, Type type)
        {
            if (Host.assets.TryGetValue(path, out Object asset)) return asset;
            if (placeholders.TryGetValue(path, out Object blank)) return blank;
            // Unity returns null for a path with no resource, but here every path yields an
            // object.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(AudioClip)) blank = new AudioClip { name = name, length = 1 };
            else if (typeof(Texture).IsAssignableFrom(type)) blank = new Texture2D { name = name };
            else blank = Host.NewPrefab(name);
            placeholders[path] = blank;
            return blank;
        }

        /// <summary>
        /// Does nothing here, while Unity unloads assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
    }

    public static class Random
    {
        static readonly System.Random chance = new System.Random();

        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : chance.Next(min, max); }

        /// <summary>The top is included.</summary>
        public static float Range(float min, float max) { return min + (float)(chance.Next(0, 1000001) / 1000000.0) * (max - min); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, while Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }
}
