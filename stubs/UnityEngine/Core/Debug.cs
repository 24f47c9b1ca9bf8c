// Stand-in for Unity's UnityEngine.Debug, written for this project: messages go to standard output
// and to Host.Log, which the tests read.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(string.Format(format, args));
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

        static void Write(string line)
        {
            Console.Out.WriteLine(line);
            Host.Log.Add(line);
        }
    }
}
