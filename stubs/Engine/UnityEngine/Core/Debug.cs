// Stand-in for UnityEngine.Debug: prints to the console (warnings and errors marked) and raises
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Application.Write(LogType.Log, message?.ToString() ?? "Null", "");

        public static void LogWarning(object message) => Application.Write(LogType.Warning, message?.ToString() ?? "Null", "");

        public static void LogError(object message) => Application.Write(LogType.Error, message?.ToString() ?? "Null", "");

        public static void LogException(Exception exception) => Application.Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
    }
}
