/*
 * Provides Log, an extension on string, and LogToFile; both have empty bodies, so calls have no
 * effect.
 */
using System.IO;
using UnityEngine;

public static class DebugEditor
{
    private static StreamWriter sw;

    public static void Log(this string logString)
    {
    }

    public static void LogToFile(string msg)
    {
    }    
}
