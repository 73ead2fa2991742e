// Stand-in for Unity's UnityEngine.Debug: log output through EngineHost.LogSink, one call per message
// (warnings and errors as plain text, exceptions as "Type: message" and the stack trace).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Log(Text(message));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Log(Text(message));
        }

        public static void LogError(object message)
        {
            EngineHost.Log(Text(message));
        }

        public static void LogException(Exception exception)
        {
            EngineHost.Log(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
