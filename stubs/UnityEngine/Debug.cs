// Stand-in for the engine (Unity 4 API, headless): Debug prints to the console and keeps each
// line in EngineHost.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string line)
        {
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }
    }
}
