// Stands in for the Unity engine's Debug console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool Enabled = true;
        /// <summary>
        /// Always true here; Unity gives true only in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        static void Write(string prefix, object m)
        {
            if (Enabled) Console.Out.WriteLine(prefix + (m?.ToString() ?? "Null").Replace("\r", "").Replace('\n', ' '));
        }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception e)
        {
            Write("", e.GetType().Name + ": " + e.Message);
            if (Enabled) Console.Error.WriteLine(e.StackTrace);
        }
        public static void LogException(Exception e, Object context) => LogException(e);
        /// <summary>
        /// These draw nothing here; in Unity they draw lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0, bool depthTest = true) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0, bool depthTest = true) { }
    }
}
