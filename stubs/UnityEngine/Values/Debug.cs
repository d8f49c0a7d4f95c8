// Stand-in for the Unity engine (UnityEngine.Debug, LogType): logs to the console (stdout) and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object gate = new object();

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, () => exception.StackTrace ?? "");
        // Nothing is drawn: there is no scene view.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(LogType type, object message) => Write(type, message?.ToString() ?? "Null", () => Environment.StackTrace);

        static void Write(LogType type, string text, Func<string> stackTrace)
        {
            lock (gate)
                Console.Out.WriteLine(type == LogType.Log ? text : type == LogType.Exception ? type + ": " + text + "\n" + stackTrace() : type + ": " + text);
            // The event fires on whichever thread logs, while Unity raises logMessageReceived only
            // on the main thread.
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
