/*
 * Stand-in for Unity's static services (Time, Input, Screen, PlayerPrefs, Debug, Physics) and
 * WaitForSeconds, written from what the scripts in src/ call. The host sets Input and Screen
 * before a frame; PlayerPrefs is kept in memory for the run.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>The frame's length times timeScale; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }

        /// <summary>Scaled seconds since the host's Reset.</summary>
        public static float time
        {
            get { return (float)Host.now; }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host before a frame; what is pressed and touched lasts one frame.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly HashSet<string> heldKeys = new HashSet<string>();
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(string name)
        {
            return heldKeys.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown.Contains(button);
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Clear()
        {
            keysDown.Clear();
            mouseButtonsDown.Clear();
            touches.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1080;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }
}
