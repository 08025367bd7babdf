// Stand-in for the Unity engine (UnityEngine.Debug): writes to Console.Out with a level prefix and
// keeps every line in the stand-in-only list Debug.logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> logged = new List<string>();

        private static void Write(string prefix, object message)
        {
            string line = prefix + message;
            logged.Add(line);
            Console.Out.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write("[Log] ", message);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("[Exception] ", exception);
        }
    }
}
