// Engine stand-in: Unity's Input over a keyboard, mouse and joystick that the host drives: it presses
// and releases keys and buttons and sets axes between frames; Down and Up answer for the frame of the
// change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The members here are numbered from zero in order. Unity's KeyCode values follow character
    /// codes (Space is 32, A is 97), so casts between KeyCode and int give other numbers.
    /// </summary>
    public enum KeyCode
    {
        None, Return, Escape, Space, LeftShift, UpArrow, DownArrow, RightArrow, LeftArrow, LeftBracket, RightBracket,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<string> s_Held = new HashSet<string>();
        static readonly HashSet<string> s_Down = new HashSet<string>();
        static readonly HashSet<string> s_Up = new HashSet<string>();
        static readonly List<KeyValuePair<string, bool>> s_Pending = new List<KeyValuePair<string, bool>>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        // Unity's name of a key, as GetKey(string) takes it.
        public static string NameOf(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.LeftBracket: return "[";
                case KeyCode.RightBracket: return "]";
                case KeyCode.Mouse0: return "mouse 0";
                case KeyCode.Mouse1: return "mouse 1";
                case KeyCode.Mouse2: return "mouse 2";
            }
            string n = key.ToString();
            return n.StartsWith("Alpha") ? n.Substring(5) : n.ToLowerInvariant();
        }

        // Host side: a key (by its name, or a button's name) goes down or up before the next frame.
        public static void Press(string name) { s_Pending.Add(new KeyValuePair<string, bool>(name, true)); }
        public static void Release(string name) { s_Pending.Add(new KeyValuePair<string, bool>(name, false)); }
        public static void Press(KeyCode key) { Press(NameOf(key)); }
        public static void Release(KeyCode key) { Release(NameOf(key)); }
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        internal static void NextFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (var change in s_Pending)
            {
                if (change.Value && s_Held.Add(change.Key)) s_Down.Add(change.Key);
                if (!change.Value && s_Held.Remove(change.Key)) s_Up.Add(change.Key);
            }
            s_Pending.Clear();
        }

        internal static void Clear()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Pending.Clear();
            s_Axes.Clear();
        }

        /// <summary>
        /// An unknown key name gives false here. Unity throws an ArgumentException for a key name
        /// it does not know.
        /// </summary>
        public static bool GetKey(string name) { return s_Held.Contains(name); }
        public static bool GetKeyDown(string name) { return s_Down.Contains(name); }
        public static bool GetKeyUp(string name) { return s_Up.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(NameOf(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(NameOf(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(NameOf(key)); }
        /// <summary>
        /// Button names are read as key names here. Unity reads virtual buttons from its Input
        /// Manager and throws for a name that is not set up there.
        /// </summary>
        public static bool GetButton(string buttonName) { return GetKey(buttonName); }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(buttonName); }
        public static bool GetButtonUp(string buttonName) { return GetKeyUp(buttonName); }
        public static bool GetMouseButton(int button) { return GetKey("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            float v = GetAxis(axisName);
            // Any nonzero value snaps to 1 or -1 here, so 0.3 gives 1. Unity's GetAxisRaw passes
            // analog joystick values through unsnapped.
            return v > 0f ? 1f : v < 0f ? -1f : 0f;
        }

        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }
    }
}
