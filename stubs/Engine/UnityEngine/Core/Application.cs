// Stand-in for UnityEngine.Application: the log event and the persistent data folder (a temp folder).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        private static string dataPath;

        /// <summary>
        /// Per-process temp folder made on first read; unlike Unity's, it changes each run.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data-" + Environment.ProcessId)).FullName;
                return dataPath;
            }
        }

        internal static void Write(LogType type, string message, string stackTrace)
        {
            string mark = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : "Error: ";
            Console.WriteLine(mark + message);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }
}
