// Stands in for Unity (UnityEngine): the input that the host sets, and PlayerPrefs kept in a text file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static int touchCount => EngineHost.Touch == null ? 0 : 1;
        /// <summary>
        /// The index is ignored and the phase is always Moved; Unity gives each touch its real
        /// phase.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Moved, deltaPosition = EngineHost.Touch.Value };
        /// <summary>
        /// Every axis name reads the one host value.
        /// </summary>
        public static float GetAxis(string axisName) => EngineHost.Axis;
        public static Vector3 mousePosition => EngineHost.Mouse;
    }

    /// <summary>Kept in playerprefs.txt in the working directory, written on each change.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? value : 0;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
    }
}
