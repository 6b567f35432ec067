/*
 * Records every Unity log message from construction onward, keyed by message text, so a message
 * logged repeatedly keeps only its latest stack trace and log type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdminLogger
{
    public Dictionary<String, String> LogStrings { get; private set; }
    public Dictionary<String, LogType> LogTypes { get; private set; }

    public AdminLogger(){
        LogStrings = new Dictionary<string, string>();
        LogTypes = new Dictionary<string, LogType>();
        Application.logMessageReceived += Handler;
    }

    private void Handler(string logString, string stackTrace, LogType logType)
    {
        LogStrings[logString] = stackTrace;
        LogTypes[logString] = logType;
    }
}
