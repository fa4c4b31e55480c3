// Stand-in for UnityEngine.Debug and StackTraceUtility (Unity engine): log messages go to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message prints an empty line; Unity logs "Null".
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return System.Environment.StackTrace;
        }
    }
}
