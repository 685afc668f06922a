using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's log: info and warnings go out only when switched on by Init, errors always. With
/// saving on, every line written is also appended to log.txt in the persistent data folder.
/// </summary>
public static class LogManager
{
    public enum LogDeviceType
    {
        DeviceDebug,
        Editor,
    }

    private static bool isLog = true;
    private static bool isLogWarning = true;
    private static bool isSaveFile;
    private static LogDeviceType deviceType = LogDeviceType.Editor;

    public static void Init(bool log, bool logWarning, bool saveFile, LogDeviceType type)
    {
        isLog = log;
        isLogWarning = logWarning;
        isSaveFile = saveFile;
        deviceType = type;
    }

    public static void Log(params object[] message)
    {
        if (!isLog)
            return;
        string text = Join(message);
        Debug.Log(text);
        Save("Log", text);
    }

    public static void LogWarning(params object[] message)
    {
        if (!isLogWarning)
            return;
        string text = Join(message);
        Debug.LogWarning(text);
        Save("Warning", text);
    }

    public static void LogError(params object[] message)
    {
        string text = Join(message);
        Debug.LogError(text);
        Save("Error", text);
    }

    private static string Join(object[] message)
    {
        return message == null ? "null" : string.Join(" ", message);
    }

    private static void Save(string kind, string text)
    {
        if (!isSaveFile)
            return;
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "log.txt"),
            DateTime.Now.ToString("HH:mm:ss") + " [" + deviceType + "] " + kind + ": " + text + Environment.NewLine);
    }
}
