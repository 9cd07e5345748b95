// Stand-in for the Unity engine: Debug (Log* print one line each to Console.Out and go to Engine.Log).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Engine.EchoLog)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : type == LogType.Assert ? "[Assert] " : type == LogType.Exception ? "[Exception] " : "[Error] ";
                Console.Out.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
            }
            Engine.RaiseLog(type, text);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
