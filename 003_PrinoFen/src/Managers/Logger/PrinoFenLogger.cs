/*
 * File logger that writes each enabled entry, prefixed with the local time, to one file per
 * process start. It then raises a static event so listeners receive the same line. The log folder
 * is created whenever a logger is constructed.
 */
using PrinoFen.Helpers;
using Microsoft.Extensions.Logging;
using System;
using System.IO;

namespace PrinoFen.Managers.Logger;

public class PrinoFenLogger : ILogger
{
    public static event Action<LogMessage> LogMessageAdded;
    public IDisposable? BeginScope<TState>(TState state) => null;

    static PrinoFenLogger()
    {
        // The file name uses hour-minute-second, then day-month and a two-digit year, so every run
        // writes to its own file.
        var time = DateTime.Now;

        LogPath = Path.Combine(PathHelper.LogDir, $"{time:HH-mm-ss dd-MM-yy}.txt");
    }

    /// <summary>
    /// Guards appends from one instance. The file path is static and shared by all instances.
    /// </summary>
    private object _syncObject = new ();
    private readonly LogLevel _minLogLevel;

    public PrinoFenLogger(LogLevel minLogLevel)
    {
        _minLogLevel = minLogLevel;
        PathHelper.InitLogFolder();
    }

    public bool IsEnabled(LogLevel logLevel)
    {
        return _minLogLevel <= logLevel;
    }
    
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
        Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
        {
            return;
        }

        var time = DateTime.Now;
        // The "T" format is the current culture's long time pattern, so there is no date in the
        // line; the date lives only in the file name.
        var logMessage = $"{time:T} {formatter(state, exception)}";
        WriteToFile(logMessage, LogPath);
        // Raised after the write, on the logging thread, with the same time-prefixed text.
        LogMessageAdded?.Invoke(new LogMessage(logMessage));
    }

    public static string LogPath { get; }
    
    private void WriteToFile(string logMessage, string logFilePath)
    {
        lock (_syncObject)
        {
            File.AppendAllText(logFilePath, logMessage + "\n");
        }
    }
}
