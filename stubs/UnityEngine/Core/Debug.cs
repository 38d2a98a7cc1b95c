// Stand-in for UnityEngine's Debug and UnityEngine.Assertions (Unity engine): logs go to Console.Out.
using System;

namespace UnityEngine
{
    public static partial class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}

namespace UnityEngine.Assertions
{
    // Imported by src/ files that call none of its members.
    public static partial class Assert { }
}
