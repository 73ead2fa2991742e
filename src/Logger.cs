/*
 * Prints a message only at LogLevel.Always; None, which is the default, and Editor print nothing.
 */
using UnityEngine;

public enum LogLevel
{
    None,
    Always,
    Editor
}
public static class Logger
{
    public static void Log(string message, LogLevel logLevel = LogLevel.None)
    {
        if (logLevel == LogLevel.None) return;

        if(logLevel == LogLevel.Always)
        {
            Debug.Log(message);
        }
    }
}
