// Not Unity's API: the host side of the Unity stand-in, for the console host and the tests. It registers scene
// builders, loads a scene, steps frames, sets the input and keeps what was logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The Horizontal axis, the moving touch's delta (null: no touch) and the pointer.</summary>
        public static float Axis;
        public static Vector2? Touch;
        public static Vector3 Mouse;
        public static readonly List<string> Log = new List<string>();

        public static void RegisterScene(int buildIndex, Action build) => Engine.scenes[buildIndex] = build;
        public static void LoadScene(int buildIndex) => Engine.Load(buildIndex);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        /// <summary>The active objects of the scene.</summary>
        public static List<GameObject> Objects => Engine.Live.ToList();

        /// <summary>Destroys every object, assets too, and forgets the scenes, the time, the input and the log.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Log.Clear();
            (Axis, Touch, Mouse) = (0, null, Vector3.zero);
        }

        internal static void Write(object message)
        {
            Log.Add(message?.ToString());
            Console.WriteLine(message);
        }
    }
}
