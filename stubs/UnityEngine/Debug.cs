// Engine stand-in: Unity's Debug: messages go to the console and are kept in Debug.history, and the
// rays asked for in Debug.rays (start and direction), for the host to read; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> history = new List<string>();
        public static readonly List<KeyValuePair<Vector3, Vector3>> rays = new List<KeyValuePair<Vector3, Vector3>>();

        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            history.Add(text);
            Console.WriteLine(kind + text);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        public static void DrawRay(Vector3 start, Vector3 dir) { rays.Add(new KeyValuePair<Vector3, Vector3>(start, dir)); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { DrawRay(start, dir); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { DrawRay(start, dir); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { DrawRay(start, dir); }
    }
}
