// Stand-in for the Unity engine: input that the host sets for one frame, and PlayerPrefs in a plain file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Backspace, Escape, Return, Space
    }

    public enum TouchPhase
    {
        Began, Moved, Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>Set by the host before a frame: the keys held, the keys pressed this frame, and the touches.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>By the key's name, such as "w".</summary>
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    /// <summary>Keeps its values in one plain file of key=value lines, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlayerPrefs.txt");

        static Dictionary<string, int> Load()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
