// Stand-in for the Unity engine, which cannot run here: time, input, screen, saved preferences
// and the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        // The frame time times timeScale; Host.Step sets it.
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    // The pointer as Host sets it each frame; button 0 is the only one.
    public static class Input
    {
        static bool pressed, wasPressed;
        public static Vector3 mousePosition { get; private set; }

        internal static void NextFrame(bool isPressed, Vector3 position)
        {
            wasPressed = pressed;
            pressed = isPressed;
            mousePosition = position;
        }

        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int height = 1920;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Kept in memory, read from a file beside the build and written by Save.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
    }

    // Reads the Resources folder copied beside the build; a path has no extension.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = Directory.Exists(Path.GetDirectoryName(full))
                ? Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                return null;
            }
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)new Sprite();
            asset.name = Path.GetFileName(full);
            return asset as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    // Assets stand only for their names: nothing is drawn or played.
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }
}
