// Stand-in for Unity's Debug: writes to the console with a level prefix; only the members src calls.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// All levels go to standard output here; Unity's log adds a stack trace.
        /// </summary>
        static void Write(string level, object message) => Console.WriteLine("[" + level + "] " + message);
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception", exception);
    }
}
